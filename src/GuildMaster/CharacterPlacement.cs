using UnityEngine;

namespace GuildMaster
{
    /// <summary>
    /// Places a battle character on the field by its set id. Set ids 1 to 9 form a 3 x 3
    /// formation: 1, 4, 7 are the front column, 2, 5, 8 the middle and 3, 6, 9 the back; 1 to 3
    /// are the top row, 4 to 6 the middle row and 7 to 9 the bottom row. The party stands on the
    /// left, the enemies on the right, front columns towards the centre.
    /// </summary>
    public class CharacterPlacement
    {
        // Distance of the front column from the centre line, and the spacing of columns and rows.
        private const float FrontX = 2.0f;
        private const float ColumnSpace = 1.5f;
        private const float RowSpace = 1.2f;
        private const float BaseY = -1.0f;

        public CharacterPlacement()
        {
        }

        public void Set(Transform target, int setid, bool isPlayer)
        {
            // Out-of-range ids are kept on the formation's centre slot.
            if (setid < 1 || setid > 9)
            {
                setid = 5;
            }

            int column = (setid - 1) % 3;   // 0 front, 1 middle, 2 back
            int row = (setid - 1) / 3;      // 0 top, 1 middle, 2 bottom

            float x = FrontX + column * ColumnSpace;
            float y = BaseY + (1 - row) * RowSpace;

            if (isPlayer)
            {
                x = -x;
            }

            target.localPosition = new Vector3(x, y, 0f);
        }
    }
}
