// Stand-in for Mono.Android: Android.Text's SpannableStringBuilder
// and TextPaint, and Android.Text.Style's colour, typeface, style and size spans.
using System.Text;
using Android.Graphics;

namespace Android.Text
{
    public enum SpanTypes
    {
        InclusiveExclusive = 17,
    }

    public partial class TextPaint : Paint
    {
    }

    public partial class SpannableStringBuilder : Java.Lang.Object, Java.Lang.ICharSequence
    {
        private readonly StringBuilder text = new StringBuilder();

        public int Length() => this.text.Length;

        public SpannableStringBuilder Append(string text)
        {
            this.text.Append(text);
            return this;
        }

        /// <summary>
        /// Keeps nothing; Android attaches the span to the text from start to end.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString() => this.text.ToString();
    }
}

namespace Android.Text.Style
{
    public partial class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
        }
    }

    public partial class BackgroundColorSpan : Java.Lang.Object
    {
        public BackgroundColorSpan(Color color)
        {
        }
    }

    public partial class TypefaceSpan : Java.Lang.Object
    {
        public TypefaceSpan(string family)
        {
        }

        /// <summary>
        /// Leaves the paint unchanged; Android applies the span's typeface to it.
        /// </summary>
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
        }
    }

    public partial class AbsoluteSizeSpan : Java.Lang.Object
    {
        public AbsoluteSizeSpan(int size, bool dip)
        {
        }
    }
}
