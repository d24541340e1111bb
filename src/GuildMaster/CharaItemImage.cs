/*
 * Character thumbnail cell that stores its id and passes ContentItem a directory list of the given
 * thumbnail directory, chara/ and common/.
 */
using UnityEngine;

namespace GuildMaster
{
    public class CharaItemImage : ContentItem
    {
        [SerializeField]
        public int id;
        public void Set(string directory_thumbg, string thum_bg, string charaimage, int id, string onmouse)
        {
            this.id = id;
            Initialize(new string[] { directory_thumbg, "chara/", "common/" }, thum_bg, charaimage, onmouse, id);
        }
    }
}
