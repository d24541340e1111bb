/*
 * Places a minimap character at the given x and y, always forcing z to -2.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex;


namespace GuildMaster
{
    public class MiniMapCharaController : UIBaseObjectController
    {
        //設定
        public void Set(Vector3 pos)
        {
            transform.position = new Vector3(pos.x, pos.y, -2);
        }
    }
}
