// Stand-in for Mono.Android: the rest of Android.Widget that part 008 calls: TextView's text,
// typeface, gravity and colour; ProgressBar and SeekBar with their drawables and tints; ImageView,
// LinearLayout, ListView with its adapter; and Toast (the device keeps the toasts shown).
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView
    {
        public Java.Lang.ICharSequence TextFormatted { get; set; }

        public string Text
        {
            get => this.TextFormatted?.ToString();
            // Null is kept as null; Android's TextView stores empty text instead, so Text reads
            // back empty.
            set => this.TextFormatted = value == null ? null : new Java.Lang.String(value);
        }

        public Typeface Typeface { get; set; }

        public GravityFlags Gravity { get; set; } = GravityFlags.Start | GravityFlags.Top;

        /// <summary>
        /// Ignores the colour; Android applies it to the text.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context)
            : base(context)
        {
        }

        public bool Indeterminate { get; set; }

        public Drawable IndeterminateDrawable { get; set; }

        public ColorStateList IndeterminateTintList { get; set; }

        public PorterDuff.Mode IndeterminateTintMode { get; set; }

        public Drawable ProgressDrawable { get; set; }

        public ColorStateList ProgressTintList { get; set; }

        public PorterDuff.Mode ProgressTintMode { get; set; }

        public ColorStateList ProgressBackgroundTintList { get; set; }

        public PorterDuff.Mode ProgressBackgroundTintMode { get; set; }
    }

    public partial class SeekBar : ProgressBar
    {
        public SeekBar(Context context)
            : base(context)
        {
        }

        public Drawable Thumb { get; set; }

        public ColorStateList ThumbTintList { get; set; }

        public PorterDuff.Mode ThumbTintMode { get; set; }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context)
            : base(context)
        {
        }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context)
            : base(context)
        {
        }
    }

    /// <summary>
    /// Gives a list its item views.
    /// </summary>
    public abstract partial class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial class ListView : ViewGroup
    {
        public ListView(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Adds no item views; Android's list builds its children from the adapter.
        /// </summary>
        public BaseAdapter Adapter { get; set; }
    }

    public enum ToastLength
    {
        Short = 0,
    }

    public partial class Toast : Java.Lang.Object
    {
        private static readonly List<Toast> ShownToasts = new List<Toast>();

        private Toast(Context context, string text, ToastLength duration)
        {
            this.Text = text;
        }

        /// <summary>
        /// The toasts the device has shown, in order.
        /// </summary>
        public static IReadOnlyList<Toast> Shown => ShownToasts;

        public string Text { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        /// <summary>
        /// Only records the toast; Android also shows it on screen.
        /// </summary>
        public void Show()
        {
            lock (ShownToasts)
            {
                ShownToasts.Add(this);
            }
        }
    }
}
