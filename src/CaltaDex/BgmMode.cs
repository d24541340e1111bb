using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the BGM table. name is the sound name scripts and tables pass, filename the
    /// clip file; title_call 1 marks the title BGM, 2 the music of the guild and judge screens;
    /// gallery non-zero puts the track in the music gallery.
    /// </summary>
    [Serializable]
    public class BgmMode
    {
        public int id;
        public string name;
        public string filename;
        public string title;
        public int volume;
        public bool halfway_loop;
        public int loop_position;
        public int title_call;
        public bool gallery;

        public BgmMode(int id, string name, string filename, string title, int volume, bool halfway_loop,
            int loop_position, int title_call, bool gallery)
        {
            this.id = id;
            this.name = name;
            this.filename = filename;
            this.title = title;
            this.volume = volume;
            this.halfway_loop = halfway_loop;
            this.loop_position = loop_position;
            this.title_call = title_call;
            this.gallery = gallery;
        }
    }
}
