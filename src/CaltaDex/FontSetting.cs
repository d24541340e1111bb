/*
 * Holds one font-table row as a serializable value. The constructor copies each argument into the
 * field of the same name unchanged, with no checks or parsing, so colours and alignments stay
 * strings for their user to read.
 */
using System;

namespace CaltaDex
{
    /// <summary>
    /// One row of the CaltaDex font table: the look of a text part, keyed by taskname.
    /// Colours are HTML colour strings, alignments hex strings OR-ed together.
    /// </summary>
    [Serializable]
    public class FontSetting
    {
        public int id;
        public string taskname;
        public string fontaset;
        public string materialpreset;
        public string fontcolor;
        public string fontcolor_off;
        public string fontcolor_over;
        public string fontcolor_on;
        public int fontsize;
        public float space_char;
        public float space_par;
        /// <summary>
        /// Kept as text; nothing here turns it into a number.
        /// </summary>
        public string alignment_side;
        public string alignment_length;

        /// <summary>
        /// Arguments are positional and several share a type (four colour strings, two floats, two
        /// alignment strings), so swapping two of them still compiles.
        /// </summary>
        public FontSetting(int id, string taskname, string fontaset, string materialpreset, string fontcolor,
            string fontcolor_off, string fontcolor_over, string fontcolor_on, int fontsize, float space_char,
            float space_par, string alignment_side, string alignment_length)
        {
            this.id = id;
            this.taskname = taskname;
            this.fontaset = fontaset;
            this.materialpreset = materialpreset;
            this.fontcolor = fontcolor;
            this.fontcolor_off = fontcolor_off;
            this.fontcolor_over = fontcolor_over;
            this.fontcolor_on = fontcolor_on;
            this.fontsize = fontsize;
            this.space_char = space_char;
            this.space_par = space_par;
            this.alignment_side = alignment_side;
            this.alignment_length = alignment_length;
        }
    }
}
