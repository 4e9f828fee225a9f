// Stand-in for Mono.Android: Android.Graphics.Color (an ARGB colour) and Android.Graphics.Rect.
using System;
using System.Globalization;

namespace Android.Graphics
{
    public partial struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(int r, int g, int b, int a)
            : this(((a & 0xff) << 24) | ((r & 0xff) << 16) | ((g & 0xff) << 8) | (b & 0xff))
        {
        }

        public int ToArgb() => this.argb;

        /// <summary>
        /// Parses "#RRGGBB" (opaque) or "#AARRGGBB".
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            // Colour names such as "red" throw here, unlike Android, which also parses a set of
            // names.
            if (colorString != null && colorString.StartsWith("#") && (colorString.Length == 7 || colorString.Length == 9)
                && uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return new Color((int)(colorString.Length == 7 ? value | 0xff000000 : value));
            }

            throw new ArgumentException("Unknown color");
        }
    }

    public partial class Rect : Java.Lang.Object
    {
    }
}
