/*
 * Fills an eight-slot lock flag array for one save page, from the stored bit flags when
 * UserSaveData holds lock data, or all false on a first play when none exists yet.
 */
using UnityEngine;
using DG.Tweening;

namespace CaltaDex.System
{
    /// <summary>
    /// ロード関連のユーティリティクラス
    /// </summary>
    public class LoadUtility
    {
        /// <summary>
        /// ユーザーセーブ情報ロードのロック状態
        /// </summary>
        /// <param name="loadPage">セーブデータのページ指定</param>
        /// <param name="lockflag">ロックフラグ</param>
        public static void Load_UserSaveDataLock(int loadPage, ref bool[] lockflag)
        {
            if (UserSaveData.IsSaveDataLock != null)
            {
                // loadPage indexes IsSaveDataLock directly, so it must lie within that array.
                BitOperation.CheckBitFlag(UserSaveData.IsSaveDataLock[loadPage], out lockflag);
            }
            else
            {
                //First play
                lockflag = new bool[8];
                for (int i = 0; i < 8; ++i)
                {
                    lockflag[i] = false;
                }
            }
        }
    }
}
