// Stand-in for UnityEngine.Color/Color32/ColorUtility (engine colour types).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
        public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }

        public static implicit operator Vector4(Color c) { return new Vector4(c.r, c.g, c.b, c.a); }

        public bool Equals(Color other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
        public override bool Equals(object other) { return other is Color && Equals((Color)other); }
        public override int GetHashCode() { return ((Vector4)this).GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
    }

    public struct Color32 : IEquatable<Color32>
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

        public bool Equals(Color32 other) { return r == other.r && g == other.g && b == other.b && a == other.a; }
        public override bool Equals(object other) { return other is Color32 && Equals((Color32)other); }
        public override int GetHashCode() { return (r << 24) | (g << 16) | (b << 8) | a; }
        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public static class ColorUtility
    {
        private static readonly Dictionary<string, string> Named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "red", "#FF0000FF" }, { "cyan", "#00FFFFFF" }, { "blue", "#0000FFFF" }, { "darkblue", "#0000A0FF" },
            { "lightblue", "#ADD8E6FF" }, { "purple", "#800080FF" }, { "yellow", "#FFFF00FF" }, { "lime", "#00FF00FF" },
            { "fuchsia", "#FF00FFFF" }, { "white", "#FFFFFFFF" }, { "silver", "#C0C0C0FF" }, { "grey", "#808080FF" },
            { "gray", "#808080FF" }, { "black", "#000000FF" }, { "orange", "#FFA500FF" }, { "brown", "#A52A2AFF" },
            { "maroon", "#800000FF" }, { "green", "#008000FF" }, { "olive", "#808000FF" }, { "navy", "#000080FF" },
            { "teal", "#008080FF" }, { "aqua", "#00FFFFFF" }, { "magenta", "#FF00FFFF" },
        };

        // Accepts #RGB, #RGBA, #RRGGBB, #RRGGBBAA and the engine's colour names.
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 1f);
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            string s = htmlString;
            if (s[0] != '#')
            {
                string named;
                if (!Named.TryGetValue(s, out named))
                {
                    return false;
                }
                s = named;
            }
            s = s.Substring(1);
            if (s.Length == 3 || s.Length == 4)
            {
                string e = "";
                foreach (char ch in s)
                {
                    e += new string(ch, 2);
                }
                s = e;
            }
            if (s.Length != 6 && s.Length != 8)
            {
                return false;
            }
            uint v;
            if (!uint.TryParse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            {
                return false;
            }
            if (s.Length == 6)
            {
                v = (v << 8) | 0xFF;
            }
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }
}
