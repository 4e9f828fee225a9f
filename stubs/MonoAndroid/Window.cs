// Stand-in for Mono.Android: Android.Views.Window (an activity's window: it keeps its layout
// attributes with their flags and screen brightness, its status bar colour, whether it was made
// active, its decor view and the view that has the focus), the window manager with the default
// display (the device's screen), and Android.Views.InputMethods' InputMethodManager, which shows
// the soft keyboard for a window and hides it when asked with that window's token.
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 0x00000080,
        Fullscreen = 0x00000400,
    }

    [Flags]
    public enum StatusBarVisibility
    {
        LowProfile = 1,
        LightStatusBar = 0x2000,
    }

    public partial class WindowManagerLayoutParams : Java.Lang.Object
    {
        public const float BrightnessOverrideNone = -1f;

        public WindowManagerFlags Flags { get; set; }

        public float ScreenBrightness { get; set; } = BrightnessOverrideNone;

        public void CopyFrom(WindowManagerLayoutParams o)
        {
            this.Flags = o.Flags;
            this.ScreenBrightness = o.ScreenBrightness;
        }
    }

    public partial class Window : Java.Lang.Object
    {
        private readonly WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();

        public Window(Context context)
        {
            this.DecorView = new DecorView(context, this);
        }

        /// <summary>
        /// The live attributes; setting copies the given ones into them.
        /// </summary>
        public WindowManagerLayoutParams Attributes
        {
            get => this.attributes;
            set => this.attributes.CopyFrom(value);
        }

        public View DecorView { get; }

        public Color StatusBarColor { get; private set; }

        public bool IsActive { get; private set; }

        public View CurrentFocus { get; internal set; }

        internal IBinder Token { get; } = new Binder();

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) =>
            this.attributes.Flags = (this.attributes.Flags & ~mask) | (flags & mask);

        public void AddFlags(WindowManagerFlags flags) => this.SetFlags(flags, flags);

        public void ClearFlags(WindowManagerFlags flags) => this.SetFlags(0, flags);

        public void SetStatusBarColor(Color color) => this.StatusBarColor = color;

        public void MakeActive() => this.IsActive = true;
    }

    /// <summary>
    /// The top view of a window; clearing its focus clears the focus of the window's view that
    /// has it.
    /// </summary>
    internal sealed class DecorView : ViewGroup
    {
        private readonly Window window;

        public DecorView(Context context, Window window)
            : base(context)
        {
            this.window = window;
        }

        public override void ClearFocus() => this.window.CurrentFocus?.ClearFocus();
    }

    public partial interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>
    /// The device's screen, the size of the device resources' display metrics (it has no
    /// on-screen navigation bar, so the real size is the same).
    /// </summary>
    public partial class Display : Java.Lang.Object
    {
        private static DisplayMetrics Metrics => Android.App.Application.Context.Resources.DisplayMetrics;

        public int Width => Metrics.WidthPixels;

        public int Height => Metrics.HeightPixels;

        public void GetRealSize(Point outSize)
        {
            outSize.X = Metrics.WidthPixels;
            outSize.Y = Metrics.HeightPixels;
        }

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.Density = Metrics.Density;
            outMetrics.WidthPixels = Metrics.WidthPixels;
            outMetrics.HeightPixels = Metrics.HeightPixels;
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
    }

    [Flags]
    public enum ShowFlags
    {
        None = 0,
    }

    public partial class InputMethodManager : Java.Lang.Object
    {
        private IBinder shownFor;

        /// <summary>
        /// Whether the soft keyboard is shown.
        /// </summary>
        public bool IsSoftInputShown => this.shownFor != null;

        /// <summary>
        /// Shows the soft keyboard for the view's window.
        /// </summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            this.shownFor = view.WindowToken;
            return this.shownFor != null;
        }

        /// <summary>
        /// Hides the soft keyboard when it is shown for the window of the token.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (windowToken == null || windowToken != this.shownFor)
            {
                return false;
            }

            this.shownFor = null;
            return true;
        }
    }
}
