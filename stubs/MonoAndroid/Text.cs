// Stand-in for Mono.Android: Android.Text's SpannableStringBuilder (text with spans over ranges)
// and TextPaint, and Android.Text.Style's colour, typeface, style and size spans.
using System.Collections.Generic;
using System.Text;
using Android.Graphics;

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
        ExclusiveExclusive = 33,
    }

    public partial class TextPaint : Paint
    {
    }

    public partial class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        private readonly StringBuilder text = new StringBuilder();
        private readonly List<(Java.Lang.Object What, int Start, int End, SpanTypes Flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        public int Length() => this.text.Length;

        public SpannableStringBuilder Append(string text)
        {
            this.text.Append(text);
            return this;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => this.spans.Add((what, start, end, flags));

        public override string ToString() => this.text.ToString();
    }
}

namespace Android.Text.Style
{
    public partial class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
            this.ForegroundColor = color.ToArgb();
        }

        public int ForegroundColor { get; }
    }

    public partial class BackgroundColorSpan : Java.Lang.Object
    {
        public BackgroundColorSpan(Color color)
        {
            this.BackgroundColor = color.ToArgb();
        }

        public int BackgroundColor { get; }
    }

    public partial class TypefaceSpan : Java.Lang.Object
    {
        public TypefaceSpan(string family)
        {
            this.Family = family;
        }

        public string Family { get; }

        public virtual void UpdateDrawState(TextPaint ds)
        {
        }

        public virtual void UpdateMeasureState(TextPaint paint)
        {
        }
    }

    public partial class StyleSpan : Java.Lang.Object
    {
        public StyleSpan(TypefaceStyle style)
        {
            this.Style = style;
        }

        public TypefaceStyle Style { get; }
    }

    public partial class AbsoluteSizeSpan : Java.Lang.Object
    {
        public AbsoluteSizeSpan(int size, bool dip)
        {
            this.Size = size;
            this.Dip = dip;
        }

        public int Size { get; }

        public bool Dip { get; }
    }
}
