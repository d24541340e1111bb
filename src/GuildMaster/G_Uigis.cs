/*
 * Describes one UI block on a screen as a serializable set of public fields, filled in full by a
 * single constructor that assigns each parameter to its field without checks. The fields are plain
 * public variables rather than properties, so any holder of an instance can change them directly.
 */
using System;


namespace GuildMaster
{
    /// <summary>
    /// This attribute lets serializers that honour [Serializable] write and read every field listed
    /// here. Renaming or retyping a field can therefore break data saved with the old shape.
    /// </summary>
    [Serializable]
    public class G_Uigis
    {
        //-------------------------------------
        // フィールド上のUIブロックの情報
        //-------------------------------------   


        //ユニークID
        public int id;

        //画面名
        public string page;

        //モジュールデータベースにポインタ
        public string modulename;

        //タスク名
        public string taskname;

        //表示するかどうか？
        public bool visible;

        //操作可能か？
        public bool enabled;

        //ブロック配置位置X
        public double initial_x;

        //ブロック配置位置Y
        public double initial_y;

        //ブロック配置位置Z
        public double initial_z;

        //ブロック配置位置補正X
        public double disp_x;

        //ブロック配置位置補正Y
        public double disp_y;

        //演出アニメ
        public string animation;

        //演出時間（msec）
        public int animation_time;

        //演出リアルタイム表示
        public bool animation_wait;

        //演出アニメループ指定
        public bool animation_loop;

        //演出グループ
        public int group_id;

        //クリック音指定
        public string snd_click;

        //カーソル音指定
        public string snd_cursor;

        //当たり判定幅調整（X）
        public int areawidth;

        //当たり判定高さ調整（Y）
        public int areaheight;

        //初期の選択値
        public int initial_value;

        //最大の選択値
        public int max_value;

        //最小の選択値
        public int min_value;

        //ヘルプ指定開始時間
        public int help_time;

        //ヘルプ本文
        public string help_text;

        //ヘルプから飛ぶURL
        public string hpaddress;

        /// <summary>
        /// Parameters use the capitalised form of each field name, which is why the body can assign
        /// without this.; C# is case-sensitive, so Id and id are different names.
        /// </summary>
        public G_Uigis(int Id, string
        Page, string
        Modulename, string
        Taskname, bool
        Visible, bool
        Enabled, double
        Initial_x, double
        Initial_y, double
        Initial_z, double
        Disp_x, double
        Disp_y, string
        Animation, int
        Animation_time, bool
        Animation_wait, bool
        Animation_loop, int
        Group_id, string
        Snd_click, string
        Snd_cursor, int
        Areawidth, int
        Areaheight, int
        Initial_value, int
        Max_value, int
        Min_value, int
        Help_time, string
        Help_text, string
        Hpaddress)
        {
            id = Id;
            page = Page;
            modulename = Modulename;
            taskname = Taskname;
            visible = Visible;
            enabled = Enabled;
            // The three initial_ values and the two disp_ values are doubles, so int arguments are
            // widened implicitly.
            initial_x = Initial_x;
            initial_y = Initial_y;
            initial_z = Initial_z;
            disp_x = Disp_x;
            disp_y = Disp_y;
            animation = Animation;
            animation_time = Animation_time;
            animation_wait = Animation_wait;
            animation_loop = Animation_loop;
            group_id = Group_id;
            snd_click = Snd_click;
            snd_cursor = Snd_cursor;
            areawidth = Areawidth;
            areaheight = Areaheight;
            initial_value = Initial_value;
            // max_value and min_value are stored as given; nothing checks that min_value is at
            // most max_value or that initial_value lies between them.
            max_value = Max_value;
            min_value = Min_value;
            help_time = Help_time;
            help_text = Help_text;
            hpaddress = Hpaddress;
        }
    }
}
