using UnityEngine;
using UnityEngine.Events;
using CaltaDex.AdvSystem;
using CaltaDex.System;

namespace CaltaDex.UI
{
    /// <summary>
    /// Settings screen (view "ConfigController"): the volumes and sound switches, the confirmation
    /// dialog switch and the message window opacity of UserSaveData.UserConfig. Each change is
    /// written to the user data at once (SaveUtility.Save_UserConfigData) and put to work: the
    /// music and ambient sound playing take the new volume; the others are read where they are
    /// used (sound effects and voices when they start, the dialog switch before each confirmation).
    /// The Back / Title / Exit bar is the shared SystemCommonUI ("config_btn_...").
    /// </summary>
    public class ConfigController : UIBaseObjectController
    {
        private const string LastDirectoryName = "config/";

        private SystemCommonUI systemCommonUI;

        public void Initialize()
        {
            ImageController bg = transform.Find("BackGround").GetComponent<ImageController>();
            DBUtility.GetInstance().UISetupFromDB(bg, LastDirectoryName, "config_main_bg");

            systemCommonUI = transform.Find("SystemCommonUI").GetComponent<SystemCommonUI>();
            systemCommonUI.Initialize(LastDirectoryName, "config");

            UserConfigData.SoundConfig sound = UserSaveData.UserConfig.Sound;
            SetupSlider("SoundObject/MasterVolume", "config_slider_mastervol", sound.MasterVolValue, v => sound.MasterVolValue = v);
            SetupToggle("SoundObject/MasterSwitch", "config_btn_mastervol", sound.isMasterVol, b => sound.isMasterVol = b);
            SetupSlider("SoundObject/BgmVolume", "config_slider_bgm", sound.BgmValue, v => sound.BgmValue = v);
            SetupToggle("SoundObject/BgmSwitch", "config_btn_bgm", sound.isBgm, b => sound.isBgm = b);
            SetupSlider("SoundObject/SeVolume", "config_slider_se", sound.SoundEffectValue, v => sound.SoundEffectValue = v);
            SetupToggle("SoundObject/SeSwitch", "config_btn_se", sound.isSoundEffect, b => sound.isSoundEffect = b);
            SetupSlider("SoundObject/VoiceVolume", "config_slider_voice", sound.VoiceValue, v => sound.VoiceValue = v);
            SetupToggle("SoundObject/VoiceSwitch", "config_btn_voice", sound.isVoice, b => sound.isVoice = b);
            SetupSlider("SoundObject/AmbientVolume", "config_slider_ambient", sound.AmbientValue, v => sound.AmbientValue = v);
            SetupToggle("SoundObject/AmbientSwitch", "config_btn_ambient", sound.isAmbient, b => sound.isAmbient = b);

            SetupToggle("SystemObject/DialogSwitch", "config_btn_dialog", UserSaveData.UserConfig.System.isShowDialog,
                b => UserSaveData.UserConfig.System.isShowDialog = b);
            SetupSlider("TextObject/Opacity", "config_slider_opacity", UserSaveData.UserConfig.Text.OpacityValue,
                v => UserSaveData.UserConfig.Text.OpacityValue = v);
        }

        /// <summary>A right click goes back, as the Back button does.</summary>
        public void UpdateScene()
        {
            if (SceneManager.Instance.IsFading || StatusManager.isShowDialog)
            {
                return;
            }
            if (Input.GetMouseButtonDown(1))
            {
                SystemUtility.GetInstance().BackButton_Click(SceneManager.FadeType.Black);
            }
        }

        protected override void OnDestroy()
        {
            // Opened from the dungeon (MapResearchController): the party may move again.
            if (StatusManager.isNotAdvSceneBack)
            {
                StatusManager.isNotAdvSceneBack = false;
                LoadSceneParam.Instance.isDungeonConfigClose = true;
            }
            systemCommonUI = null;
        }

        /// <summary>A volume (0..100) shown on a slider; moving it sets the value.</summary>
        private void SetupSlider(string path, string taskName, int value, global::System.Action<int> set)
        {
            SliderController slider = transform.Find(path).GetComponent<SliderController>();
            DBUtility.GetInstance().UISetupFromDB(slider, LastDirectoryName, taskName);
            slider.SetValue(value);
            slider.SliderComponent.onValueChanged.AddListener(delegate
            {
                set(Mathf.RoundToInt(slider.SliderComponent.normalizedValue * 100f));
                Apply();
            });
            systemCommonUI.HelpWindow.SetEnterShowText(GetUigis(taskName).uigishelptext, slider);
            slider.onEnter.AddListener(() => ButtonSelect(taskName));
            if (slider.GetUpButton() != null)
            {
                slider.GetUpButton().onUp.AddListener(() => ButtonClick(taskName));
            }
            if (slider.GetDownButton() != null)
            {
                slider.GetDownButton().onUp.AddListener(() => ButtonClick(taskName));
            }
        }

        /// <summary>An on/off switch; clicking it sets the value.</summary>
        private void SetupToggle(string path, string taskName, bool value, global::System.Action<bool> set)
        {
            ToggleButtonController toggle = transform.Find(path).GetComponent<ToggleButtonController>();
            DBUtility.GetInstance().UISetupFromDB(toggle, LastDirectoryName, taskName);
            toggle.SetIsOn(value);
            toggle.ToggleComponent.onValueChanged.AddListener(isOn =>
            {
                set(isOn);
                Apply();
            });
            DBUtility.GetInstance().SetHelpTextFromDB(systemCommonUI.HelpWindow, toggle, taskName);
            toggle.onEnter.AddListener(() => ButtonSelect(taskName));
            toggle.onUp.AddListener(() => ButtonClick(taskName));
        }

        /// <summary>Keeps the settings in the user data and puts them to work.</summary>
        private void Apply()
        {
            UserConfigData config = UserSaveData.UserConfig;
            SaveUtility.Save_UserConfigData(config);

            UserConfigData.SoundConfig sound = config.Sound;
            AudioManager audio = AudioManager.Instance;
            audio.ChangeMuteBGM(!sound.isBgm || !sound.isMasterVol);
            audio.ChangeVolumeBGM(sound.BgmValue);
            audio.ChangeMuteAmbSE(!sound.isAmbient || !sound.isMasterVol);
            audio.ChangeVolumeAmbSE(sound.MasterVolValue * sound.AmbientValue / 100f);

            // The story screen under the settings: its message window takes the opacity.
            AdventureController adventure = FindObjectOfType<AdventureController>();
            if (adventure != null)
            {
                AdventureController.GetMessageWindow().SetMessageWindowOpacity(config.Text.OpacityValue);
            }
        }

        private UiDataSourse GetUigis(string taskName)
        {
            return GameManager.Instance.AdvSystemCore.DatabaseHolder.GetUigis(taskName);
        }

        private void ButtonSelect(string taskName)
        {
            AudioManager.Instance.TestSysSeSetUp(GetUigis(taskName).uigissndcursorfilename, 0);
            AudioManager.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string taskName)
        {
            AudioManager.Instance.TestSysSeSetUp(GetUigis(taskName).uigissndclickfileName, 0);
            AudioManager.Instance.PlaySysSE(0);
        }
    }
}
