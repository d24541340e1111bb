/*
 * Holds a 30-column tile field as a flat list and answers one-step movement queries on it through
 * a shared singleton. Initialize copies tile data into fieldDataList, and the neighbour lookups
 * treat each list position as a row-major tile index with 30 tiles per row. SearchProceedTile
 * builds the four neighbours of a tile in the order up, down, right, left, leaving null where the
 * grid edge or a floorId 0 tile blocks. Search, Search_Key and IsNoWay pick one slot by direction
 * number, and the perception methods repeat the same lookup outward in rings of up to three steps.
 * Destroy empties the list so the singleton can load another field.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

#region データ
/// <summary>
/// One tile: index is its position in the row-major grid, and a floorId of 0 makes every neighbour
/// lookup treat it as not enterable.
/// </summary>
public class FieldData
{
    public int index;
    public int floorId;
    public Vector3 pos;//部品のローカルポジション

    public FieldData(int _index,int _floorId,Vector3 _pos)
    {
        index = _index;
        floorId = _floorId;
        pos = _pos;
    }
}
#endregion

//経路探索である
public class RouteSearch
{
    private FieldData targetFieldData;//探索目標フィルドデータ
    /// <summary>
    /// Tiles per row: adding or subtracting it moves one row, and index % 30 gives the column, so
    /// it must match the layout of the data passed to Initialize.
    /// </summary>
    private readonly int FieldColumns = 30;//フィルドの横幅
    /// <summary>
    /// Subtracted from FieldColumns to give the vertical threshold of 29 used in
    /// SearchTargetDirection.
    /// </summary>
    private readonly int SearchTileMax = 1;//3*3の状態なら1 テスト用 直線

    public List<FieldData> fieldDataList = new List<FieldData>();//フィルドデータリスト

    /// <summary>
    /// Created eagerly and shared by every caller, so fieldDataList persists between uses until
    /// Destroy clears it.
    /// </summary>
    private static RouteSearch instance = new RouteSearch();
    /// <summary>
    /// Written by Search as the chosen direction number cast to the enum, even when the neighbour
    /// found in that direction is then discarded.
    /// </summary>
    private TargetDirection dirTargetIndex = TargetDirection.None;//どっちに行くか

    public TargetDirection DirTargetIndex { get => dirTargetIndex; set => dirTargetIndex = value; }
    public static RouteSearch Instance
    {
        get
        {
            return instance;
        }
    }

    //フィルド初期化
    public void Initialize(List<FieldData> _fieldData)
    {
        // Appends copies without clearing first, so a second call before Destroy leaves the
        // earlier tiles at the front of the list.
        for (int i = 0; i < _fieldData.Count; i++)
        {
            int index = _fieldData[i].index;
            int floorId = _fieldData[i].floorId;
            Vector3 pos = _fieldData[i].pos;

            FieldData fd = new FieldData(index, floorId, pos);

            fieldDataList.Add(fd);
        }
    }

    //フィルド検索
    public FieldData Search(Vector3 currentPos,Vector3 targetPos)
    {
        // Both tiles are found by exact x and y match; if either position matches no tile, Find
        // gives null and reading its pos in the direction step throws.
        FieldData fd = fieldDataList.Find(p => p.pos.x == currentPos.x && p.pos.y == currentPos.y);

        targetFieldData = fieldDataList.Find(p => p.pos.x == targetPos.x && p.pos.y == targetPos.y);

        TargetDirection targetDirectionIndex = SearchTargetDirection(fd, fd.pos, targetFieldData.pos);

        int directionNumber = TargetDirection_ToDirectionNumber(targetDirectionIndex);

        // None maps to -1, which happens when the two tiles share a column and are fewer than 29
        // indices apart, e.g. the same tile.
        if (directionNumber == -1)
        {
            return null;
        }

        List<FieldData> nextFieldData = SearchProceedTile(fd);

        FieldData nextField = null;

        // Slots follow SearchProceedTile's order, so direction numbers 0 to 3 mean up, down, right
        // and left.
        if(nextFieldData[directionNumber]!=null)
        {
            nextField = nextFieldData[directionNumber];
            dirTargetIndex = (TargetDirection)directionNumber;

            // Only a step that lands exactly on the target is kept; any other open neighbour
            // becomes null, so a tile comes back only when the target is adjacent in the chosen
            // direction.
            if (nextField != null && nextField.index != targetFieldData.index)
            {
                nextField = null;
            }
        }

        return nextField;
    }

    /// <summary>
    /// Maps an arrow key to a direction slot and returns the open neighbour that way, or null for
    /// any other key, a blocked side or the grid edge.
    /// </summary>
    public FieldData Search_Key(Vector3 currentPos, KeyCode keycode)
    {
        FieldData fd = fieldDataList.Find(p => p.pos.x == currentPos.x && p.pos.y == currentPos.y);
        FieldData nextField = null;
        int directionNumber =-1;

        switch (keycode)
        {
            case KeyCode.UpArrow:
                directionNumber = TargetDirection_ToDirectionNumber(TargetDirection.North);
                break;
            case KeyCode.DownArrow:
                directionNumber = TargetDirection_ToDirectionNumber(TargetDirection.South);
                break;
            case KeyCode.RightArrow:
                directionNumber = TargetDirection_ToDirectionNumber(TargetDirection.East);
              break;
            case KeyCode.LeftArrow:
                directionNumber = TargetDirection_ToDirectionNumber(TargetDirection.West);
                break;
        }

        // The neighbour list is built even for a non-arrow key; the -1 check below keeps it from
        // being indexed.
        List<FieldData> nextFieldData = SearchProceedTile(fd);

        if (directionNumber != -1 && nextFieldData[directionNumber] != null)
        {
            nextField = nextFieldData[directionNumber];
        }

        return nextField;
    }

    /// <summary>
    /// 向き判定
    /// </summary>
    private TargetDirection SearchTargetDirection(FieldData currentFiled ,Vector3 currentPos, Vector3 targetPos)
    {
        TargetDirection target = TargetDirection.None;

        // Row distance is judged by raw index difference: 29 or more picks North or South by which
        // index is larger, e.g. current 65 and target 5 differ by 60 and give North.
        int ancularDifferent = System.Math.Abs(currentFiled.index - targetFieldData.index);
        //一列レベルの距離があれば
        if (ancularDifferent >= FieldColumns-SearchTileMax)
        {
            //北にいるとき
            if (currentFiled.index > targetFieldData.index)
            {
                target = TargetDirection.North;

            }
            //南にいるとき
            else
            {
                target = TargetDirection.South;
            }
        }

        //calc2 同じ
        if(calc2(targetFieldData.index)== calc2(currentFiled.index))
        {

        }
        else if (calc2(currentFiled.index) < calc2(targetFieldData.index))
        {
            // A column difference overrides any vertical choice, so current 65 (column 5) and
            // target 10 (column 10) give East although they are rows apart; equal columns keep the
            // earlier result.
            target = TargetDirection.East;
        }
        else
        {
            target = TargetDirection.West;

        }

        return target;
    }

    //任意の値のFieldColumns(30)を超えない値
    private int calc2(int value)
    {
        // Column of an index, e.g. 65 % 30 = 5; it drives both the East/West choice and the left
        // and right edge checks.
        int nameBaser = value % FieldColumns;

        return nameBaser;
    }
    /// <summary>
    /// Turns a direction into its slot in SearchProceedTile's list: North 0, South 1, East 2, West
    /// 3, anything else -1.
    /// </summary>
    private int TargetDirection_ToDirectionNumber(TargetDirection targetdirection)
    {
        int directionNumber = -1;
        if (targetdirection == TargetDirection.North)
        {
            directionNumber = 0;
        }
        else if (targetdirection == TargetDirection.South)
        {
            directionNumber = 1;
        }
        else if (targetdirection == TargetDirection.East)
        {
            directionNumber = 2;
        }
        else if (targetdirection == TargetDirection.West)
        {
            directionNumber = 3;
        }

        return directionNumber;
    }

    //自身がいるフィールドから進めるフィルドか否かの探索
    private List<FieldData> SearchProceedTile(FieldData baseField)
    {
        int proceedRange = 0;//予想

        FieldData fdUp;
        FieldData fdUnder;
        FieldData fdRight;
        FieldData fdLeft;

        // Each side search always returns true; what matters is the out value, which is null when
        // that side is blocked or off the grid.
        if (UpTiledSearch(baseField, out fdUp))//上の部屋を探索
        {
            ++proceedRange;
        }
        if (UnderTiledSearch( baseField, out fdUnder))
        {
            ++proceedRange;
        }
        if (RightTiledSearch( baseField, out fdRight))
        {
            ++proceedRange;
        }
        if (LeftTiledSearch(baseField, out fdLeft))
        {
            ++proceedRange;
        }

        // Direction numbers 0 to 3 index into this fixed order, so it must stay aligned with
        // TargetDirection_ToDirectionNumber.
        List<FieldData> nextFieldDataList = new List<FieldData>();
        nextFieldDataList.Add(fdUp);
        nextFieldDataList.Add(fdUnder);
        nextFieldDataList.Add(fdRight);
        nextFieldDataList.Add(fdLeft);

        return nextFieldDataList;
    }

    //現地点から上を探し、仕切りを超えなければTrueでない時Falseを返す
    private bool UpTiledSearch(FieldData baseFieldData,out FieldData data)
    {
        // Reads fieldDataList by position, so list position must equal tile index; a top-row tile
        // gives a negative index and no neighbour.
        int index = baseFieldData.index - FieldColumns;//立っている座標から３０個上の値

        //画面外に出た時仕切り
        if(index < 0)
        {
            data = null;
            return true;
        }

        if (fieldDataList[index].floorId == 0)
        {
            data = null;
        }
        else
        {
            // Returns a fresh copy, so changing the result leaves the stored tile unchanged.
            data = new FieldData(fieldDataList[index].index, fieldDataList[index].floorId, fieldDataList[index].pos);
        }

        return true;
    }

    private bool UnderTiledSearch(FieldData baseFieldData, out FieldData data)
    {
        // Bottom-row tiles step past Count and get no neighbour.
        int index = baseFieldData.index + FieldColumns;//立っている座標から３０個下の値

        //画面外に出た時仕切り
        if (index >= fieldDataList.Count)
        {
            data = null;
            return true;
        }

        if (fieldDataList[index].floorId == 0)
        {
            data = null;
        }
        else
        {
            data = new FieldData(fieldDataList[index].index, fieldDataList[index].floorId, fieldDataList[index].pos);
        }

        return true;
    }

    private bool RightTiledSearch(FieldData baseFieldData, out FieldData data)
    {
        // Column 0 after the step means the base sat in column 29 and would wrap to the next row,
        // e.g. 29 + 1 = 30 and 30 % 30 = 0.
        int index = baseFieldData.index + 1;//立っている座標から１個右の値

        //画面外に出た時仕切り
        if (index >= fieldDataList.Count || calc2(index) == 0)
        {
            data = null;
            return true;
        }

        if (fieldDataList[index].floorId == 0)
        {
            data = null;
        }
        else
        {
            data = new FieldData(fieldDataList[index].index, fieldDataList[index].floorId, fieldDataList[index].pos);
        }

        return true;
    }
    private bool LeftTiledSearch(FieldData baseFieldData, out FieldData data)
    {
         // Here the wrap is checked on the base tile: a base in column 0, e.g. index 30, would
         // step to 29 at the end of the row above.
         int index = baseFieldData.index - 1;//立っている座標から１個左の値

        //画面外に出た時仕切り
        if (index < 0 || calc2(baseFieldData.index) == 0)
        {
            data = null;
            return true;
        }

        if (fieldDataList[index].floorId == 0)
        {
            data = null;
        }
        else
        {
            data = new FieldData(fieldDataList[index].index, fieldDataList[index].floorId, fieldDataList[index].pos);
        }

        return true;
    }
    
    /// <summary>
    /// 索敵処理 3マスまで
    /// </summary>
    /// <param name="baseFieldData">中心座標のフィールド</param>
    /// <param name="range">範囲(3までしかない)</param>
    public List<int> CheckPerception(FieldData baseFieldData, int range)
    {
        // Rings are expanded from whole lists without removing repeats, so indices can appear
        // several times. With range 2 the base sits in the first list, so its neighbours are added
        // again in the second ring, and each neighbour adds the base back. Range above 3 acts as
        // 3, and range 0 or less returns only the base index.
        List<FieldData> firstFieldDataList = new List<FieldData>();
        List<FieldData> secondFieldDataList = new List<FieldData>();
        List<FieldData> thirdFieldDataList = new List<FieldData>();

        List<int> range_indexList = new List<int>();

        firstFieldDataList.Add(baseFieldData);

        if (range > 0)
        {
            List<FieldData> updateFieldDataList = SearchProceedTile(baseFieldData);
            foreach (FieldData fieldData in updateFieldDataList)
            {
                if (fieldData == null)
                {
                    continue;
                }
                firstFieldDataList.Add(fieldData);
            }
        }

        if (range > 1)
        {
            foreach (FieldData fieldData in firstFieldDataList)
            {
                List<FieldData> updateFieldDataList = SearchProceedTile(fieldData);
                foreach (FieldData _fieldData in updateFieldDataList)
                {
                    if (_fieldData == null)
                    {
                        continue;
                    }
                    secondFieldDataList.Add(_fieldData);
                }
            }
        }

        if (range > 2)
        {
            foreach (FieldData fieldData in secondFieldDataList)
            {
                List<FieldData> updateFieldDataList = SearchProceedTile(fieldData);
                foreach (FieldData _fieldData in updateFieldDataList)
                {
                    if (_fieldData == null)
                    {
                        continue;
                    }
                    thirdFieldDataList.Add(_fieldData);
                }
            }
        }

        // Results are ordered by ring: base and first ring, then the second ring, then the third.
        foreach (FieldData fieldData in firstFieldDataList)
        {
            range_indexList.Add(fieldData.index);
        }

        foreach (FieldData fieldData in secondFieldDataList)
        {
            range_indexList.Add(fieldData.index);
        }

        foreach (FieldData fieldData in thirdFieldDataList)
        {
            range_indexList.Add(fieldData.index);
        }

        return range_indexList;
    }
    
    /// <summary>
    /// 索敵処理 範囲内のフィールドデータを返す
    /// </summary>
    /// <param name="baseFieldData">中心座標のフィールド</param>
    /// <param name="range">範囲(3までしかない)</param>
    public List<FieldData> CheckPerceptionTipId(FieldData baseFieldData, int range)
    {
        // Unlike CheckPerception, the base is not put in the first list, so range 0 or less gives
        // an empty list. The base still returns in the second ring whenever its floorId is not 0,
        // since each open neighbour lists it as a neighbour. Entries are the copies made by the
        // side searches.
        List<FieldData> firstFieldDataList = new List<FieldData>();
        List<FieldData> secondFieldDataList = new List<FieldData>();
        List<FieldData> thirdFieldDataList = new List<FieldData>();

        if (range > 0)
        {
            List<FieldData> updateFieldDataList = SearchProceedTile(baseFieldData);
            foreach(FieldData fieldData in updateFieldDataList)
            {
                if(fieldData == null)
                {
                    continue;
                }
                firstFieldDataList.Add(fieldData);
            }
        }

        if (range > 1)
        {
            foreach(FieldData fieldData in firstFieldDataList)
            {
                List<FieldData> updateFieldDataList = SearchProceedTile(fieldData);
                foreach(FieldData _fieldData in updateFieldDataList)
                {
                    if (_fieldData == null)
                    {
                        continue;
                    }
                    secondFieldDataList.Add(_fieldData);
                }
            }
        }

        if (range > 2)
        {
            foreach (FieldData fieldData in secondFieldDataList)
            {
                List<FieldData> updateFieldDataList = SearchProceedTile(fieldData);
                foreach (FieldData _fieldData in updateFieldDataList)
                {
                    if (_fieldData == null)
                    {
                        continue;
                    }
                    thirdFieldDataList.Add(_fieldData);
                }
            }
        }

        List<FieldData> tipidList = new List<FieldData>();
        foreach (FieldData fieldData in firstFieldDataList)
        {
            tipidList.Add(fieldData);
        }

        foreach (FieldData fieldData in secondFieldDataList)
        {
            tipidList.Add(fieldData);
        }

        foreach (FieldData fieldData in thirdFieldDataList)
        {
            tipidList.Add(fieldData);
        }

        return tipidList;
    }
    
    /// <summary>
    /// 敵トークンのみ動ける 引数の方向に行けなかった場合trueを返す
    /// </summary>
    private bool IsNoWay(List<FieldData> _routeList, FieldData fieldData, int directionNumber)
    {
        // -1 counts as no way; otherwise the answer is whether that slot from SearchProceedTile is
        // null.
        if (directionNumber == -1)
        {
            return true;
        }

        List<FieldData> updateFieldDataList = SearchProceedTile(fieldData);

        bool flag = false;

        if (updateFieldDataList[directionNumber] != null)
        {
            flag = true;
        }

        if (flag)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Clears the shared list so a later Initialize starts from an empty field.
    /// </summary>
    public void Destroy()
    {
        fieldDataList.Clear();
    }
}
