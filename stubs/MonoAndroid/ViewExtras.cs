// Stand-in for Mono.Android: the rest of Android.Views.View that part 008 calls: the long-click
// listener and a long click as Android delivers it, the focus within its activity's window,
// elevation, background colour, system UI visibility, size and layer type; GravityFlags; and
// ViewGroup.DrawChild (the device draws nothing).
using System;
using Android.App;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views.Accessibility;

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        CenterHorizontal = 0x01,
        Top = 0x30,
        CenterVertical = 0x10,
        Start = 0x00800003,
        End = 0x00800005,
    }

    public enum LayerType
    {
        Software = 1,
    }

    public partial class View
    {
        private IOnLongClickListener onLongClickListener;

        public interface IOnLongClickListener
        {
            bool OnLongClick(View v);
        }

        public float Elevation { get; set; }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public int Width => this.Right - this.Left;

        public int Height => this.Bottom - this.Top;

        public Resources Resources => this.Context.Resources;

        /// <summary>
        /// The token of the window of the activity the view belongs to, or null.
        /// </summary>
        public IBinder WindowToken => (this.Context as Activity)?.Window.Token;

        public bool IsFocused => (this.Context as Activity)?.Window.CurrentFocus == this;

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            this.onLongClickListener = l;
        }

        /// <summary>
        /// Sends a ViewLongClicked accessibility event, then calls the long-click listener;
        /// true when the listener handled it.
        /// </summary>
        public virtual bool PerformLongClick()
        {
            this.SendAccessibilityEvent(EventTypes.ViewLongClicked);
            return this.onLongClickListener != null && this.onLongClickListener.OnLongClick(this);
        }

        /// <summary>
        /// Gives a focusable view the focus of its activity's window.
        /// </summary>
        public bool RequestFocus()
        {
            var window = (this.Context as Activity)?.Window;
            if (!this.Focusable || window == null)
            {
                return false;
            }

            window.CurrentFocus = this;
            return true;
        }

        public virtual void ClearFocus()
        {
            if (this.IsFocused)
            {
                ((Activity)this.Context).Window.CurrentFocus = null;
            }
        }

        public void SetBackgroundColor(Color color) => this.Background = new ColorDrawable(color);

        public void SetLayerType(LayerType layerType, Paint paint)
        {
        }

        public void Invalidate()
        {
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }
    }

    public abstract partial class ViewGroup
    {
        protected virtual bool DrawChild(Canvas canvas, View child, long drawingTime) => false;
    }
}
