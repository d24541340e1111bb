using CaltaDex.UI;
using UnityEngine;
using CaltaDex;

namespace CaltaDex.System
{
    /// <summary>
    /// サウンド用ラッパー
    /// </summary>
    public class SoundDataWrapper
    {
        public SoundDataWrapper()
        {
        }

        /// <summary>
        /// BGM再生命令ラッパー
        /// </summary>
        /// <param name="soundName">BGM名</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        /// <param name="volumeValue">音量</param>
        /// <param name="startTime">再生を始めるタイミング(ms)</param>
        /// <param name="regFileName">この効果が終了したら、自動で再生するBGM</param>
        /// <param name="regVolumeValue">↑のファイル用</param>
        /// <param name="loopFlag">ループするか？</param>
        /// <param name="loopStartTime">ループの頭出し</param>
        public void PlayBgm(string soundName, int fadeTime, int volumeValue, int startTime, string regFileName, int regVolumeValue, bool loopFlag, int loopStartTime)
        {
            // PlayLoopBGM runs afterwards whatever loopFlag is. The loop setting travels through
            // this setup call.
            AudioManager.Instance.AdventureSetUp(soundName, fadeTime, volumeValue, loopStartTime, loopFlag);

            AudioManager.Instance.PlayLoopBGM();
        }

        /// <summary>
        /// BGM停止命令ラッパー
        /// </summary>
        /// <param name="fadeTime">フェードアウトしてかかる時間</param>
        public void StopBgm(int fadeTime = 0)
        {
            AudioManager.Instance.StopBGM(fadeTime);
        }

        /// <summary>
        /// BGM一時停止ラッパー
        /// </summary>
        /// <param name="isPause">一時停止するか <br/>
        /// true:一時停止 false:一時停止解除</param>
        /// <param name="fadeTime">フェードアウトでかかる時間</param>
        public void PauseBgm(bool isPause, int fadeTime)
        {
            // PauseBGM and UnPauseBGM take no fade argument, so the fade time is stored on
            // AudioManager first. The stored value stays set for later BGM calls.
            AudioManager.Instance.FadeTimeBGM = fadeTime;

            if (isPause)
            {
                //ポーズ
                AudioManager.Instance.PauseBGM();
            }
            else
            {
                //ポーズ解除
                AudioManager.Instance.UnPauseBGM();
            }
        }

        /// <summary>
        /// BGMのボリュームを変更するラッパー
        /// </summary>
        /// <param name="volumeValue">音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        public void SetVolumeBgm(int volumeValue, int fadeTime)
        {
            // The argument order is reversed here: ChangeFadeVolumeBGM takes fadeTime first and
            // volume second.
            AudioManager.Instance.ChangeFadeVolumeBGM(fadeTime, volumeValue);
        }

        /// <summary>
        /// 効果音を再生するラッパー
        /// </summary>
        /// <param name="playChannel">再生番号 <br />
        /// -1なら空いてる番号</param>
        /// <param name="soundName">効果音の名前</param>
        /// <param name="repeatFlag">繰り返しの回数</param>
        /// <param name="volumeValue">音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        /// <param name="startTime">再生を始めるタイミング</param>
        /// <param name="regFileName">この効果が終了したら、自動で再生する効果音</param>
        /// <param name="regVolumeValue">↑のファイル用</param>
        public void PlaySe(int playChannel, string soundName, int repeatFlag, int volumeValue, int fadeTime, int startTime, string regFileName, int regVolumeValue)
        {
            // repeatFlag goes last here. AdventureSysSeSetUp in PlaySysSe takes it third, so keep
            // each order when editing.
            AudioManager.Instance.AdventureSeSetUp(playChannel, soundName, volumeValue, fadeTime, startTime, repeatFlag);

            // Only exactly 1 plays once. Any other value, 0 included, goes through the looping
            // call.
            if (repeatFlag == 1)
            {
                AudioManager.Instance.PlaySE(playChannel);
            }
            else
            {
                AudioManager.Instance.PlayLoopSE(playChannel);
            }
        }

        /// <summary>
        /// 効果音を停止するラッパー
        /// </summary>
        /// <param name="playChannel">効果音の再生番号 <br />
        /// すべて止めたか、itemcommandからならこの値に0を入れる</param>
        /// <param name="fadeTime">フェードアウトしてかかる時間</param>
        public void StopSe(int playChannel, int fadeTime = 0)
        {
            AudioManager.Instance.StopSE(playChannel, fadeTime);
        }

        /// <summary>
        /// 効果音のボリュームを変更する
        /// </summary>
        /// <param name="playChannel">効果音の再生番号</param>
        /// <param name="volumeValue">変更後の音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        public void SetVolumeSe(int playChannel, int volumeValue, int fadeTime)
        {
            // The argument order is channel, volume, fadeTime. ChangeVolumeVoice takes volume
            // before channel.
            AudioManager.Instance.ChangeVolumeSE(playChannel, volumeValue, fadeTime);
        }

        /// <summary>
        /// 効果音の再生が終わるまで待つ
        /// </summary>
        /// <param name="playChannel">再生番号</param>
        /// <param name="cancelType">中断できるか</param>
        public void SetWaitSe(int playChannel, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel)
        {
        }

        /// <summary>
        /// 効果音に特殊効果をかける
        /// </summary>
        /// <param name="effectType">効果音の種類</param>
        public void SetEffectSe(string effectType)
        {
        }

        /// <summary>
        /// システム効果音を再生するラッパー
        /// </summary>
        /// <param name="playChannel">再生番号 <br />
        /// -1なら空いてる番号</param>
        /// <param name="soundName">効果音の名前</param>
        /// <param name="repeatFlag">繰り返しの回数</param>
        /// <param name="volumeValue">音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        /// <param name="startTime">再生を始めるタイミング</param>
        public void PlaySysSe(int playChannel, string soundName, int repeatFlag = 1, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            AudioManager.Instance.AdventureSysSeSetUp(playChannel, soundName, repeatFlag, volumeValue, fadeTime, startTime);

            // The same rule as PlaySe applies: only a repeatFlag of exactly 1 plays once.
            if (repeatFlag == 1)
            {
                AudioManager.Instance.PlaySysSE(playChannel);
            }
            else
            {
                AudioManager.Instance.PlayLoopSysSE(playChannel);
            }
        }

        /// <summary>
        /// システム効果音を停止するラッパー
        /// </summary>
        /// <param name="playChannel">効果音の再生番号 <br />
        /// すべて止めたか、itemcommandからならこの値に0を入れる</param>
        public void StopSysSe(int playChannel)
        {
            AudioManager.Instance.StopSysSE(playChannel);
        }

        /// <summary>
        /// 環境音を再生するラッパー
        /// </summary>
        /// <param name="soundName">効果音の名前</param>
        /// <param name="volumeValue">音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        /// <param name="startTime">再生を始めるタイミング</param>
        public void PlayAmbSe(string soundName, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            DataBaseHolder databaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            AudioManager.Instance.AdventureAmbSeSetUp(soundName, volumeValue, fadeTime, startTime);

            AudioManager.Instance.PlayAmbSE();
        }

        /// <summary>
        /// 環境音を停止するラッパー
        /// </summary>
        /// <param name="fadeTime">フェードアウトしてかかる時間</param>
        public void StopAmbSe(int fadeTime = 0)
        {
            // Integer division applies here, so 2500 gives 2 and any value under 1000 gives 0.
            // StopBgm, by contrast, passes its fadeTime unchanged.
            AudioManager.Instance.FadeTimeAmbSE = fadeTime / 1000;

            AudioManager.Instance.StopAmbSE();
        }

        /// <summary>
        /// 環境音のボリュームを変更する
        /// </summary>
        /// <param name="volumeValue">変更後の音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        public void SetVolumeAmbSe(int volumeValue = 100, int fadeTime = 0)
        {
            AudioManager.Instance.ChangeVolumeAmbSE(volumeValue);
        }

        /// <summary>
        /// 環境音に特殊効果をかける
        /// </summary>
        /// <param name="effectType">効果音の種類</param>
        public void SetEffectAmbSe(string effectType)
        {
        }

        /// <summary>
        /// 環境音の再生を自動でするかどうか
        /// </summary>
        /// <param name="playFlag">自動再生するか</param>
        public void SetAutoAmbSe(string playFlag)
        {
        }

        /// <summary>
        /// ボイス再生命令ラッパー
        /// </summary>
        /// <param name="playChannel">再生番号</param>
        /// <param name="voiceName">ボイス名</param>
        /// <param name="volumeValue">音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間(ms)</param>
        /// <param name="startTime">再生を始めるタイミング(ms)</param>
        public void PlayVoice(int playChannel, string voiceName, int volumeValue = 100, int fadeTime = 0, int startTime = 0)
        {
            DataBaseHolder databaseHolder = GameManager.Instance.AdvSystemCore.DatabaseHolder;

            AudioManager.Instance.VoiceSetUp(playChannel, voiceName, volumeValue, fadeTime, startTime);

            AudioManager.Instance.PlayVoice(playChannel);
        }

        /// <summary>
        /// ボイスのボリュームを変更する
        /// </summary>
        /// <param name="playChannel">効果音の再生番号</param>
        /// <param name="volumeValue">変更後の音量</param>
        /// <param name="fadeTime">フェードインしてかかる時間</param>
        public void SetVolumeVoice(int playChannel, int volumeValue, int fadeTime)
        {
            // Volume comes before channel here, which is the opposite of ChangeVolumeSE.
            AudioManager.Instance.ChangeVolumeVoice(volumeValue, playChannel);
        }

        /// <summary>
        /// ボイスの再生が終わるまで待つ
        /// </summary>
        /// <param name="playChannel">再生番号</param>
        /// <param name="cancelType">中断できるか</param>
        public void WaitVoice(int playChannel, WaitScriptController.CancelType cancelType = WaitScriptController.CancelType.AllTypeCancel)
        {
        }
    }
}
