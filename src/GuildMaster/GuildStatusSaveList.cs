/*
 * Builds a snapshot whose properties are read from GuildStatusManager.Instance, one per guild
 * state collection, once in the constructor. All setters except the one for s_guildNowStatus are
 * private, so after construction only that property can be reassigned from outside.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Plugins.Core.PathCore;
namespace GuildMaster
{
    public class GuildStatusSaveList
    {
        #region コンストラクタ
        /// <summary>
        /// GuildStatusManager.Instance must be available when this runs. Each value is read at that
        /// moment, so if the manager later assigns a new object to one of its properties, this
        /// instance still holds the earlier one.
        /// </summary>
        public GuildStatusSaveList()
        {
            s_guildNowStatus = GuildStatusManager.Instance.s_guildNowStatus;
            s_guildResourceItem = GuildStatusManager.Instance.s_guildResourceItem;
            s_structureStatus = GuildStatusManager.Instance.s_structureStatus;
            s_guildNowDate = GuildStatusManager.Instance.s_guildNowDate;
            s_guildEventChara = GuildStatusManager.Instance.s_guildEventChara;
            s_guildEventList = GuildStatusManager.Instance.s_guildEventList;
            s_EventReading = GuildStatusManager.Instance.s_EventReading;
            s_sortItem = GuildStatusManager.Instance.s_sortItem;


        }
        #endregion
        public GuildStatus.S_GuildNowStatus s_guildNowStatus { get; set; }                  //ギルドの現在ステータス
        public Dictionary<string, GuildStatus.S_GuildResourceItem> s_guildResourceItem { get; private set; }            //ギルドのリソース所持数（アイテム）

        public Dictionary<int, GuildStatus.S_StructureStatus> s_structureStatus { get; private set; }
        public GuildStatus.S_GuildNowDate s_guildNowDate { get; private set; }               //ギルドの暦
        public Dictionary<int, GuildStatus.S_GuildEventChara> s_guildEventChara { get; private set; }       //呼出可能キャラ一覧
        public Dictionary<int, GuildStatus.S_GuildEventList> s_guildEventList { get; private set; }      //呼出可能キャラ一覧コピー
        public List<GuildStatus.S_EventReading> s_EventReading { get; private set; }           //既読イベント
        public Dictionary<int, GuildStatus.S_SortItem> s_sortItem { get; private set; }       //ソート条件を保存する
    }
}
