using CaltaDex.AdvSystem;
using TMPro;
using UnityEngine;
using System.Collections.Generic;
using CaltaDex;
using UnityEngine.UI;
using GuildMaster;

/// <summary>
/// マップデータ.
/// </summary>
public class MapData : MonoBehaviour
{
    /// <summary>
    /// インスタンス.
    /// </summary>
    public static MapData instance;
    
    /// <summary>
    /// ロードしたマップデータ.
    /// </summary>
    private GameObject mapData;

    /// <summary>
    /// ダンジョンマップ初期位置.
    /// </summary>
    private FieldData initPos;

    /// <summary>
    /// ダンジョンマップ最終位置.
    /// </summary>
    private FieldData endPos;

    /// <summary>
    /// イベントリス”event01“.
    /// </summary>
    private List<FieldData> event01List = new List<FieldData>();

    /// <summary>
    /// イベントリス”event02“
    /// </summary>
    private List<FieldData> event02List = new List<FieldData>();

    /// <summary>
    /// タイルリスト”floor”.
    /// </summary>
    private Dictionary<int, GameObject> tile_floor = new Dictionary<int, GameObject>();

    /// <summary>
    /// タイルリスト”obj01”.
    /// </summary>
    private Dictionary<int, GameObject> tile_obj01 = new Dictionary<int, GameObject>();

    /// <summary>
    /// タイルリスト”event01”.
    /// </summary>
    private Dictionary<int, GameObject> tile_event01 = new Dictionary<int, GameObject>();

    /// <summary>
    /// タイルリスト”event02”.
    /// </summary>
    private Dictionary<int, GameObject> tile_event02 = new Dictionary<int, GameObject>();

    /// <summary>
    /// シングルトンにする処理.
    /// </summary>
    public void Init()
    {
        // The first object to call Init becomes the instance and survives scene loads. Later
        // callers destroy their own GameObject. Until Init runs, instance stays null.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Unity's Destroy is deferred to the end of the frame, so this object still exists for
            // the rest of the caller's code.
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// シングルトンにした場合の処理.
    /// </summary>
    private void OnDestroy()
    {
        // Only the registered instance clears the field. Destroying a duplicate leaves the
        // instance in place.
        if (this == instance)
        {
            instance = null;
        }
    }

    /// <summary>
    /// マップをセットする処理.
    /// </summary>
    /// <param name="_data">_data.</param>
    /// <param name="_initPos">_initPos.</param>
    /// <param name="_endPos">_endPos.</param>
    /// <param name="_event01List">_event01List.</param>
    /// <param name="_event02List">_event02List.</param>
    /// <param name="_tile_floor">_tile_floor.</param>
    /// <param name="_tile_obj01">_tile_obj01.</param>
    /// <param name="_tile_event01">_tile_event01.</param>
    /// <param name="_tile_event02">_tile_event02.</param>
    public void SetMap(
        GameObject _data,
        FieldData _initPos,
        FieldData _endPos,
        List<FieldData> _event01List,
        List<FieldData> _event02List,
        Dictionary<int, GameObject> _tile_floor,
        Dictionary<int, GameObject> _tile_obj01,
        Dictionary<int, GameObject> _tile_event01,
        Dictionary<int, GameObject> _tile_event02)
    {
            // Stores the passed references, not copies. Later changes the caller makes to these
            // lists or dictionaries show through the getters.
            mapData = _data;
            initPos = _initPos;
            endPos = _endPos;
            event01List = _event01List;
            event02List = _event02List;
            tile_floor = _tile_floor;
            tile_obj01 = _tile_obj01;
            tile_event01 = _tile_event01;
            tile_event02 = _tile_event02;
    }

    /// <summary>
    /// イベントリスト”event01”を取得するメソッド.
    /// </summary>
    /// <returns>event01リスト.</returns>
    public List<FieldData> Getevent01List()
    {
        // Returns the stored list itself, so changes made by the receiver affect the kept map
        // data.
        return event01List;
    }

    /// <summary>
    /// イベントリスト”event02”を取得するメソッド.
    /// </summary>
    /// <returns>event02リスト.</returns>
    public List<FieldData> Getevent02List()
    {
        return event02List;
    }

    /// <summary>
    /// タイルリスト”floor”を取得するメソッド.
    /// </summary>
    /// <returns>床タイルのリスト.</returns>
    public Dictionary<int, GameObject> Gettile_floor()
    {
        return tile_floor;
    }

    /// <summary>
    /// タイルリスト”obj01”を取得するメソッド.
    /// </summary>
    /// <returns>obj01タイルのリスト.</returns>
    public Dictionary<int, GameObject> Gettile_obj01()
    {
        return tile_obj01;
    }

    /// <summary>
    /// タイルリスト”event01”を取得するメソッド.
    /// </summary>
    /// <returns>event01タイルのリスト.</returns>
    public Dictionary<int, GameObject> Gettile_event01()
    {
        return tile_event01;
    }

    /// <summary>
    /// タイルリスト”event02”を取得するメソッド.
    /// </summary>
    /// <returns>event02タイルのリスト.</returns>
    public Dictionary<int, GameObject> Gettile_event02()
    {
        return tile_event02;
    }

    /// <summary>
    /// マップデータを取得するメソッド.
    /// </summary>
    /// <returns>マップデータ.</returns>
    public GameObject GetMap()
    {
        // 通常マップ.
        return mapData;
    }

    /// <summary>
    /// ダンジョンマップの初期位置を取得するメソッド.
    /// </summary>
    /// <returns>初期位置.</returns>
    public FieldData GetInitPos()
    {
        return initPos;
    }

    /// <summary>
    /// ダンジョンマップの最終位置を取得するメソッド.
    /// </summary>
    /// <returns>最終位置.</returns>
    public FieldData GetEndPos()
    {
        return endPos;
    }
}
