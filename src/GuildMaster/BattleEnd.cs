/*
 * Runs the battle-end sequence as a coroutine. When battleResultFlag is not -1, it shows the
 * victory effect (0) or the defeat effect (1), waits, and clears all effects. It then records the
 * HP and SP each party member lost into the dungeon's damage table. Finally it ends the battle,
 * and for a decided result it also sets isBattleAfter and loads "TestMain".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GuildMaster
{
    public class BattleEnd : BattleState
    {
        /// <summary>
        /// Handle kept so Finalization can stop the same coroutine that Exec started.
        /// </summary>
        private Coroutine coroutine;

        public BattleEnd()
        {
        }

        public override void Exec()
        {
            coroutine = CoroutineHandler.StartStaticCoroutine(Coroutine_Exec());
        }

        public override void Finalization()
        {
            CoroutineHandler.StopStaticCoroutine(coroutine);
        }

        /// <summary>
        /// コルーチン実行
        /// </summary>
        /// <returns></returns>
        IEnumerator Coroutine_Exec()
        {
            if(LoadSceneParam.Instance.battleResultFlag != -1)
            {
                if(LoadSceneParam.Instance.battleResultFlag == 0)
                {
                    SingletonMonoBehaviour<BattleManager>.Instance.CreateEffect(GameObject.Find("BattleController/BattleEffect").gameObject, "ef_battle_victory", new Vector3(0f, 2f));
                }
                else if(LoadSceneParam.Instance.battleResultFlag == 1)
                {
                    SingletonMonoBehaviour<BattleManager>.Instance.CreateEffect(GameObject.Find("BattleController/BattleEffect").gameObject, "ef_battle_lose", new Vector3(0f, 2f));
                }
                // The one-second wait keeps the result effect on screen before AllEffectDelete
                // removes it.
                yield return new WaitForSeconds(1.0f);

                //エフェクト破棄
                SingletonMonoBehaviour<BattleManager>.Instance.AllEffectDelete();
                yield return new WaitForSeconds(0.2f);
            }
            
            //戦闘で受けたダメージを登録する
            foreach (PartySetting.S_BattleParty charaInfo in PartySettingManager.Instance.s_battleParty)
            {
                // A memberId of -1 marks an empty slot, which records no damage.
                if (charaInfo.memberId == -1){
                    continue;
                }

                // Joins the two ids as text, so memberId 3 with partyCharaId 12 gives "312". The
                // status lookup below prefixes partyId to this key.
                string keyName = charaInfo.memberId.ToString() + charaInfo.partyCharaId.ToString();
                int hp = 0;
                int sp = 0;

                // When conditionStatus is 1, the stored damage is the full max HP and zero SP,
                // whatever HP remains.
                if (DungeonManager.Instance.s_statusControl[charaInfo.partyId.ToString() + keyName].conditionStatus == 1)
                {
                    hp = BattleSettingManager.Instance.GetSetCharaStatus(charaInfo.memberId, charaInfo.partyCharaId, (int)BattleCharaType.Player).maxHpValue;
                    sp = 0;
                }
                else
                {
                    // Damage is the max minus the current value, so max HP 100 with 64 remaining
                    // records 36.
                    hp = BattleSettingManager.Instance.GetSetCharaStatus(charaInfo.memberId, charaInfo.partyCharaId, (int)BattleCharaType.Player).maxHpValue - BattleSettingManager.Instance.GetNowCharaStatus(charaInfo.memberId, charaInfo.partyCharaId, (int)BattleCharaType.Player).nowHpValue;
                    sp = BattleSettingManager.Instance.GetSetCharaStatus(charaInfo.memberId, charaInfo.partyCharaId, (int)BattleCharaType.Player).maxSpValue - BattleSettingManager.Instance.GetNowCharaStatus(charaInfo.memberId, charaInfo.partyCharaId, (int)BattleCharaType.Player).nowSpValue;
                }

                // The first record for a key is created through Set_BattleDamage. Later battles
                // overwrite the values rather than add to them.
                if (!DungeonManager.Instance.s_battleDamage.ContainsKey(keyName))
                {
                    DungeonManager.Instance.Set_BattleDamage(charaInfo.memberId, charaInfo.partyCharaId, hp, sp);
                }
                else
                {
                    DungeonManager.Instance.s_battleDamage[keyName].damageHpValue = hp;
                    DungeonManager.Instance.s_battleDamage[keyName].damageSpValue = sp;
                }
            }

            // A flag of -1 ends the battle without setting isBattleAfter or loading a scene.
            if(LoadSceneParam.Instance.battleResultFlag != -1)
            {
                SingletonMonoBehaviour<BattleManager>.Instance.BattleEnd();
                LoadSceneParam.Instance.isBattleAfter = true;
                SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.LoadScene("TestMain");
            }
            else
            {
                SingletonMonoBehaviour<BattleManager>.Instance.BattleEnd();
            }
            yield return null;
        }
    }
}
