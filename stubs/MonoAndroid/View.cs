// Stand-in for Mono.Android: Android.Views.View, a plain device view. It keeps its id, next-focus
// ids (View.NoId until set), focusability, background, padding and bounds, and raises clicks and
// accessibility events as Android does; it draws nothing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.Accessibility;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private bool focusable;
        private bool focusableInTouchMode;

        public View(Context context)
        {
            this.Context = context;
        }

        public event EventHandler Click;

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public int NextFocusLeftId { get; set; } = NoId;

        public int NextFocusRightId { get; set; } = NoId;

        public int NextFocusUpId { get; set; } = NoId;

        public int NextFocusDownId { get; set; } = NoId;

        public int NextFocusForwardId { get; set; } = NoId;

        public int NextClusterForwardId { get; set; } = NoId;

        /// <summary>
        /// A view that is not focusable is not focusable in touch mode either.
        /// </summary>
        public bool Focusable
        {
            get => this.focusable;
            set
            {
                this.focusable = value;
                this.focusableInTouchMode &= value;
            }
        }

        /// <summary>
        /// A view focusable in touch mode is focusable.
        /// </summary>
        public bool FocusableInTouchMode
        {
            get => this.focusableInTouchMode;
            set
            {
                this.focusableInTouchMode = value;
                this.focusable |= value;
            }
        }

        public Drawable Background { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public int Left { get; private set; }

        public int Top { get; private set; }

        public int Right { get; private set; }

        public int Bottom { get; private set; }

        public virtual string AccessibilityClassName => "android.view.View";

        public void SetFocusable(ViewFocusability focusable) => this.Focusable = focusable == ViewFocusability.Focusable;

        public void SetBackground(Drawable background) => this.Background = background;

        public void SetPadding(int left, int top, int right, int bottom)
        {
            this.PaddingLeft = left;
            this.PaddingTop = top;
            this.PaddingRight = right;
            this.PaddingBottom = bottom;
        }

        /// <summary>
        /// Places the view; OnSizeChanged is called when its size changed, then OnLayout is told
        /// whether its bounds changed.
        /// </summary>
        public void Layout(int left, int top, int right, int bottom)
        {
            bool changed = left != this.Left || top != this.Top || right != this.Right || bottom != this.Bottom;
            int oldWidth = this.Right - this.Left, oldHeight = this.Bottom - this.Top;
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
            if (right - left != oldWidth || bottom - top != oldHeight)
            {
                this.OnSizeChanged(right - left, bottom - top, oldWidth, oldHeight);
            }

            this.OnLayout(changed, left, top, right, bottom);
        }

        /// <summary>
        /// Calls the click listener, if any, then sends a ViewClicked accessibility event.
        /// </summary>
        public virtual bool PerformClick()
        {
            bool handled = this.Click != null;
            this.Click?.Invoke(this, EventArgs.Empty);
            this.SendAccessibilityEvent(EventTypes.ViewClicked);
            return handled;
        }

        /// <summary>
        /// Sends an event of the type to the accessibility services, when accessibility is on.
        /// </summary>
        public virtual void SendAccessibilityEvent([Android.Runtime.GeneratedEnum] EventTypes eventType)
        {
            var accessibilityManager = (AccessibilityManager)this.Context?.GetSystemService(Context.AccessibilityService);
            if (accessibilityManager != null && accessibilityManager.IsEnabled)
            {
                accessibilityManager.SendAccessibilityEvent(AccessibilityEvent.Obtain(eventType));
            }
        }

        /// <summary>
        /// A plain view does nothing with a released key.
        /// </summary>
        public virtual bool OnKeyUp([Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        protected virtual void OnFocusChanged(bool gainFocus, [Android.Runtime.GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }
    }
}
