// Stand-in for Mono.Android: the rest of Android.Graphics that part 008 calls. The device draws
// nothing: a canvas keeps its saved clip depth, paints keep their colour, stroke width,
// anti-aliasing and typeface, a bitmap decoded from a resource knows its id. Also
// Android.Content.Res.ColorStateList and Drawable.SetColorFilter.
using System.Collections.Generic;

namespace Android.Graphics
{
    public partial struct Color
    {
        public static Color Gray => new Color(unchecked((int)0xff888888));
    }

    public partial class Point : Java.Lang.Object
    {
        public int X { get; set; }

        public int Y { get; set; }
    }

    public partial class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcAtop = 9,
            Multiply = 13,
        }
    }

    public partial class ColorFilter : Java.Lang.Object
    {
    }

    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    public partial class Typeface : Java.Lang.Object
    {
        private Typeface(string assetPath)
        {
        }

        /// <summary>
        /// The asset manager is ignored and the path never checked, unlike Android, which loads the
        /// font from the app's assets.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);
    }

    public partial class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int resourceId)
        {
            this.ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }

    public static partial class BitmapFactory
    {
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap(id);
    }

    public partial class Paint : Java.Lang.Object
    {
        public enum Style
        {
            Stroke = 1,
        }

        public bool AntiAlias { get; set; }

        public float StrokeWidth { get; set; }

        public Color Color { get; set; }

        public Typeface Typeface { get; private set; }

        public void SetStyle(Style style)
        {
        }

        public Typeface SetTypeface(Typeface typeface) => this.Typeface = typeface;
    }

    public partial class Path : Java.Lang.Object
    {
        public enum Direction
        {
            Ccw = 1,
        }

        public void AddCircle(float x, float y, float radius, Direction dir)
        {
        }
    }

    public partial class Canvas : Java.Lang.Object
    {
        private readonly Stack<Path> clips = new Stack<Path>();

        public int Save()
        {
            this.clips.Push(this.clips.Count > 0 ? this.clips.Peek() : null);
            return this.clips.Count;
        }

        public void Restore() => this.clips.Pop();

        /// <summary>
        /// The path replaces the top clip and true always comes back, unlike Android, which
        /// intersects with the current clip and reports whether that is non-empty; with nothing
        /// saved it pushes an entry that Save then counts.
        /// </summary>
        public bool ClipPath(Path path)
        {
            if (this.clips.Count > 0)
            {
                this.clips.Pop();
            }

            this.clips.Push(path);
            return true;
        }

        public void DrawPath(Path path, Paint paint)
        {
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable
    {
        /// <summary>
        /// The filter is ignored here, as is the PorterDuffColorFilter's colour and mode, unlike
        /// Android, which tints the drawing.
        /// </summary>
        public void SetColorFilter(ColorFilter colorFilter)
        {
        }
    }
}

namespace Android.Content.Res
{
    public partial class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
        }
    }
}
