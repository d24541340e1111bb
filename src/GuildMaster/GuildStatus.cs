/*
 * Declares the plain data records in which a guild-management game keeps its state and lookup
 * tables. They are nested inside one outer class that has no members of its own. Each record has a
 * single constructor that copies its arguments, in order, into public read-write auto-properties,
 * with no validation, defaults or derived values, so whatever the caller passes is stored as
 * given. Every S_-prefixed record is collected by GuildStatusSaveList, while the D_-prefixed
 * records describe list tables such as structures, events, messages and system variables. Because
 * every property has a public setter, any code holding an instance can change it after
 * construction.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening.Plugins.Core.PathCore;
namespace GuildMaster
{
    /// <summary>
    /// Acts only as a container, so other code names the records as GuildStatus.S_GuildNowStatus,
    /// GuildStatus.D_EventList and so on.
    /// </summary>
    public class GuildStatus
    {
        #region クラス定義

        //ギルドの現在ステータス
        public class S_GuildNowStatus
        {
            /// <summary>
            /// Callers pass all eight values positionally, and seven of them are ints. Swapping two
            /// of them, such as current and next fame, still compiles and silently stores each
            /// value in the wrong property.
            /// </summary>
            public S_GuildNowStatus(
            int _gildLevel
            , int _gildNowFameValue
            , int _gildNextFameValue
            , int _gildNowMemberValue
            , int _gildMaxMemberValue
            , int _gildSideQuestValue
            , int _gildMaxItemValue
            , bool _gildSetItemFlag

            )
            {
                gildLevel = _gildLevel;
                gildNowFameValue = _gildNowFameValue;
                gildNextFameValue = _gildNextFameValue;
                gildNowMemberValue = _gildNowMemberValue;
                gildMaxMemberValue = _gildMaxMemberValue;
                gildSideQuestValue = _gildSideQuestValue;
                gildMaxItemValue = _gildMaxItemValue;
                gildSetItemFlag = _gildSetItemFlag;
            }

            public int gildLevel { get; set; }                                //ギルドレベル
            /// <summary>
            /// Fame, the next requirement and the level are independent properties, and nothing in
            /// this record compares them or recomputes gildNextFameValue when gildLevel changes.
            /// </summary>
            public int gildNowFameValue { get; set; }                         //名声値
            public int gildNextFameValue { get; set; }                        //次の名声値必要値
            /// <summary>
            /// Current and maximum member counts are stored separately, and nothing here keeps the
            /// current count at or below the maximum.
            /// </summary>
            public int gildNowMemberValue { get; set; }                       //現在のギルメン数
            public int gildMaxMemberValue { get; set; }                       //最大ギルメン数
            public int gildSideQuestValue { get; set; }                       //サイドクエスト解放数
            public int gildMaxItemValue { get; set; }                         //最大アイテム数
            /// <summary>
            /// This is the record's only bool, set through the last constructor argument.
            /// </summary>
            public bool gildSetItemFlag { get; set; }                         //話術支援アイテム設置フラグ        
        }

        //ギルドのリソース所持数（アイテム）
        public class S_GuildResourceItem
        {
            /// <summary>
            /// Pairs a resource name with a count. GuildStatusSaveList holds these in a dictionary
            /// keyed by string, and the count is a plain int with no lower bound enforced here.
            /// </summary>
            public S_GuildResourceItem(
           string _resouceDefineName
           , int _resouceValue
           )
            {
                resouceDefineName = _resouceDefineName;
                resouceValue = _resouceValue;
            }

            public string resouceDefineName { get; set; }
            public int resouceValue { get; set; }
        }

        //施設の現在ステータス
        public class S_StructureStatus
        {
            /// <summary>
            /// Holds per-structure state, and GuildStatusSaveList keeps these in a dictionary keyed
            /// by int. The resource cost is fixed at three separate ints, stone, wood and cloth, so
            /// adding another resource kind means adding a property and a constructor argument.
            /// </summary>
            public S_StructureStatus(int _structId
            , int _structLevel
            , int _structPercentValue
            , int _structActualValue
            , int _structGildLevel
            , int _structStoneValue
            , int _structWoodValue
            , int _structClothValue
            )
            {
                structId = _structId;
                structLevel = _structLevel;
                structPercentValue = _structPercentValue;
                structActualValue = _structActualValue;
                structGildLevel = _structGildLevel;
                structStoneValue = _structStoneValue;
                structWoodValue = _structWoodValue;
                structClothValue = _structClothValue;
            }
            public int structId { get; set; }           //構造物ID
            public int structLevel { get; set; }        //構造物レベル
            public int structPercentValue { get; set; } //支援アイテム設置率
            public int structActualValue { get; set; }  //構造物の実数値
            /// <summary>
            /// Only the threshold level is stored here; comparing it against
            /// S_GuildNowStatus.gildLevel to decide whether the structure is available is left to
            /// the caller.
            /// </summary>
            public int structGildLevel { get; set; }    // 構造物が解禁するギルドレベル
                                                        //リソース
            public int structStoneValue { get; set; }   //石
            public int structWoodValue { get; set; }    //木
            public int structClothValue { get; set; }   //布

        }
        /// <summary>
        /// 構造物のリストテーブルを作る
        /// </summary>
        public class D_StructureList
        {
            /// <summary>
            /// Carries structId and structLevel next to its display strings. The icon and texts are
            /// kept as plain strings and are not looked up or loaded by this record.
            /// </summary>
            public D_StructureList(
            int _structId
            , int _structLevel
            , string _groupIcon
            , string _structName
            , string _structDescription
            , string _structDescription2
            , string _structLevelText
            )
            {
                structId = _structId;
                structLevel = _structLevel;
                groupIcon = _groupIcon;
                structName = _structName;
                structDescription = _structDescription;
                structDescription2 = _structDescription2;
                structLevelText = _structLevelText;
            }
            public int structId { get; set; }           //構造物ID
            public int structLevel { get; set; }        //構造物レベル
            public string groupIcon { get; set; }       //SD画像
            public string structName { get; set; }      //施設名日本語
            public string structDescription { get; set; }  //施設説明
            public string structDescription2 { get; set; }  //施設説明2
            public string structLevelText { get; set; } //レベル説明文


        }
        // ギルドの暦
        public class S_GuildNowDate
        {
            /// <summary>
            /// Month and week are stored as ints with no range check. The caller supplies the month
            /// name, weather image name and slash label already formatted, because nothing here
            /// derives them from the numbers.
            /// </summary>
            public S_GuildNowDate(
                int _gildNowMonth
              , int _gildNowWeek
              , string _gildNowMonthName
              , string _gildNowViewimage
              , string _gildGoLabel
              )
            {
                gildNowMonth = _gildNowMonth;
                gildNowWeek = _gildNowWeek;
                gildNowMonthName = _gildNowMonthName;
                gildNowViewimage = _gildNowViewimage;
                gildGoLabel = _gildGoLabel;
            }

            /// <summary>
            /// Changing gildNowMonth does not update gildNowMonthName or gildGoLabel; the three are
            /// set independently.
            /// </summary>
            public int gildNowMonth { get; set; }                           //現在の月
            public int gildNowWeek { get; set; }                            //現在の週
            public string gildNowMonthName { get; set; }                    //月名の表示
            public string gildNowViewimage { get; set; }                    //天候の表示
            public string gildGoLabel { get; set; }                         //「/」をつける月名ラベル

        }
        /// <summary>
        /// チョイス可能なイベントキャラの一覧表
        /// </summary>
        public class S_GuildEventList
        {
            /// <summary>
            /// Holds one sortable entry linking a list id, a member id, a character id and an icon
            /// file name. GuildStatusSaveList keeps these in a dictionary keyed by int.
            /// </summary>
            public S_GuildEventList(
                int _sortListId
                , int _sortMemberId
            , int _sortCharaId
            , string _sortCharaIcon
            )
            {
                sortListId = _sortListId;
                sortMemberId = _sortMemberId;
                sortCharaId = _sortCharaId;
                sortCharaIcon = _sortCharaIcon;
            }
            public int sortListId { get; set; }            //ソート用のイベントリストID
            public int sortMemberId { get; set; }          //ソート用メンバーID
            public int sortCharaId { get; set; }           //ソート用キャラID
            public string sortCharaIcon { get; set; }       //ソート用ファイル名
        }
        //今回出るイベントキャラ情報
        public class S_GuildEventChara
        {
            /// <summary>
            /// Describes the event character currently chosen. Its script file and label properties
            /// have the same names and types as those in D_EventList, but this record keeps its own
            /// values.
            /// </summary>
            public S_GuildEventChara(
           int _eventListNo
           , int _eventCharaId
            , string _eventCharaIcon
            , int _eventDispFlag
            , string _eventScriptFile
            , string _eventScriptLabel
            , int _eventMessageId

            )
            {
                eventListNo = _eventListNo;
                eventCharaId = _eventCharaId;
                eventCharaIcon = _eventCharaIcon;
                eventDispFlag = _eventDispFlag;
                eventScriptFile = _eventScriptFile;
                eventScriptLabel = _eventScriptLabel;
                eventMessageId = _eventMessageId;
            }

            public int eventListNo { get; set; }                //開いたイベントの番号
            public int eventCharaId { get; set; }               //イベントキャラID
            public string eventCharaIcon { get; set; }           //キャライラストファイル名

            /// <summary>
            /// Kept as an int rather than a bool, so any integer can be stored; the record itself
            /// does not interpret it.
            /// </summary>
            public int eventDispFlag { get; set; }              //キャライラスト表示フラグ
            public string eventScriptFile { get; set; }          //イベントスクリプトファイル名
            public string eventScriptLabel { get; set; }         //イベントスクリプトラベル
            public int eventMessageId { get; set; }             //セリフID
        }
        //イベントの一覧マスターデータベース
        public class D_EventList
        {
            /// <summary>
            /// Holds one row of the event master table. Its discovery condition is stored as a
            /// string name plus an int value, and nothing in this record evaluates that pair.
            /// </summary>
            public D_EventList(
            int _eventId
            , int _eventCharaId
            , string _eventVariableFlag
            , int _eventVariableValue
            , string _eventScriptFile
            , string _eventScriptLabel
            , int _eventReadFlag
            )
            {
                eventId = _eventId;
                eventCharaId = _eventCharaId;
                eventVariableFlag = _eventVariableFlag;
                eventVariableValue = _eventVariableValue;
                eventScriptFile = _eventScriptFile;
                eventScriptLabel = _eventScriptLabel;
                eventReadFlag = _eventReadFlag;
            }
            public int eventId { get; set; }                    //イベントID
            public int eventCharaId { get; set; }               //イベントキャラID
            public string eventVariableFlag { get; set; }        //イベント発見条件フラグ
            public int eventVariableValue { get; set; }         //イベント発見条件値
            public string eventScriptFile { get; set; }          //イベントスクリプトファイル名
            public string eventScriptLabel { get; set; }         //イベントスクリプトラベル
            /// <summary>
            /// Also kept as an int, separately from the S_EventReading entries, and nothing here
            /// keeps the two in step.
            /// </summary>
            public int eventReadFlag { get; set; }              //イベント読了フラグ
        }
        //既読イベント
        public class S_EventReading
        {
            /// <summary>
            /// Wraps a single event number. GuildStatusSaveList stores these in a List, which does
            /// not reject duplicates, so the same number can appear twice unless callers check
            /// first.
            /// </summary>
            public S_EventReading(
              int _eventListNo
            )
            {
                eventListNo = _eventListNo;
            }
            public int eventListNo { get; set; }                //読み終わったイベントのIDを格納する。
        }
        /// <summary>
        /// メッセージウィンドウの読み込み
        /// </summary>
        public class D_MessageList
        {
            /// <summary>
            /// Holds one line of dialogue together with its speaker's id, name, image file name and
            /// voice file name. The file names are only stored here; no asset is loaded.
            /// </summary>
            public D_MessageList(
            int _msgId
            , int _msgCharaId
            , string _msgCharaName
            , string _msgCharaImage
            , string _msgVoiceFile
            , string _msgText

            )
            {
                msgId = _msgId;
                msgCharaId = _msgCharaId;
                msgCharaName = _msgCharaName;
                msgCharaImage = _msgCharaImage;
                msgVoiceFile = _msgVoiceFile;
                msgText = _msgText;
            }
            public int msgId { get; set; }                     //キャラクターのセリフ番号
            public int msgCharaId { get; set; }                //キャラクターID             
            public string msgCharaName { get; set; }           //キャラクター名
            public string msgCharaImage { get; set; }          //キャラクター画像ファイル名
            public string msgVoiceFile { get; set; }           //キャラクターボイスファイル名
            public string msgText { get; set; }                //キャラクターセリフ

        }
        //ゲームシステム上の管理値のリストテーブル
        public class D_VariableValue
        {
            /// <summary>
            /// Groups a named int value under an int group id. Nothing here makes the name unique
            /// within a group.
            /// </summary>
            public D_VariableValue(
            int _variablegroup
            , string _variablename
            , int _variablevalue
            )
            {
                variablegroup = _variablegroup;
                variablename = _variablename;
                variablevalue = _variablevalue;
            }
            public int variablegroup { get; set; }             //グループID
            public string variablename { get; set; }           //変数名
            public int variablevalue { get; set; }             //値（テンプレの場合は循環する数）
        }
        // 控えたリソースの読み込み
        public class T_ResourceItem
        {
            /// <summary>
            /// Has the same name-and-amount shape as S_GuildResourceItem but is a separate type, so
            /// values cannot be passed directly between the two.
            /// </summary>
            public T_ResourceItem(
                string _payResourceName
                , int _payResourceValue
                )
            {
                payResourceName = _payResourceName;
                payResourceValue = _payResourceValue;
            }
            public string payResourceName { get; set; }
            public int payResourceValue { get; set; }
        }
        /// <summary>
        /// ソート条件を保存する
        /// </summary>
        public class S_SortItem
        {
            /// <summary>
            /// Stores three ints, the screen, the sort choice and the selection.
            /// GuildStatusSaveList keeps these in a dictionary keyed by int.
            /// </summary>
            public S_SortItem(
               int _viewScreen
               , int _sortIdValue
               , int _selectIdValue
                )
            {
                viewScreen = _viewScreen;
                sortIdValue = _sortIdValue;
                selectIdValue = _selectIdValue;
            }
            public int viewScreen { get; set; }
            public int sortIdValue { get; set; }
            public int selectIdValue { get; set; }
        }
        /// <summary>
        /// ギルド30秒メッセージのダイアログのつぶやきを置いておく
        /// </summary>
        public class T_GuildDialogMsg
        {
            /// <summary>
            /// Wraps a single string, with no other data attached.
            /// </summary>
            public T_GuildDialogMsg(
               string _dialogDefineName
                )
            {
                dialogDefineName = _dialogDefineName;
            }
            public string dialogDefineName { get; set; }
        }
        #endregion
    }
}
