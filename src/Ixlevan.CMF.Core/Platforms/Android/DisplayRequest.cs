/*
 * Keeps the screen on by setting KeepScreenOn on the current activity's window, and clears that
 * flag on release. Errors from either step are written to the console instead of being thrown.
 */
namespace Ixlevan.CMF.Core.Platforms.Android
{
    using System;
    using global::Android.Views;
    using Xamarin.Essentials;

    public class DisplayRequest : IDisplayRequest
    {
        private Window window;

        public void ActivateDisplay()
        {
            try
            {
                // The window is captured only on the first call. Later calls reuse that cached
                // window and flag it again, as ReleaseDisplay clears the flag.
                if (this.window == null)
                {
                    this.window = Xamarin.Essentials.Platform.CurrentActivity?.Window;
                }

                this.window.AddFlags(WindowManagerFlags.KeepScreenOn);
                this.window.MakeActive();
            }
            catch (Exception ex)
            {
                // Also reached when no activity was available: the null window makes AddFlags
                // throw, and the next call tries again to capture a window.
                Console.WriteLine("Failed to activate display: " + ex.Message);
            }
        }

        public void ReleaseDisplay()
        {
            try
            {
                // Before any window has been captured there is no flag to clear.
                if (this.window == null)
                {
                    return;
                }

                this.window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed to dispose display: " + ex.Message);
            }
        }
    }
}
