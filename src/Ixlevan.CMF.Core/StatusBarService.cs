/*
 * Changes the status bar of the current activity's window: its background colour from API 21, its
 * text between light and dark from API 23, and whether it is hidden, through the window's
 * fullscreen flag.
 */
using Android.OS;
using Android.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Ixlevan.CMF.Core
{
    public class StatusBarService : IStatusBarService
    {
        public void SetStatusBarBackgroundColor(Xamarin.Forms.Color color, bool changeIfDarkTextUnsupported = true)
        {
            // With changeIfDarkTextUnsupported false, devices below API 23 keep their colour,
            // because their status bar text can't be made dark.
            if (!changeIfDarkTextUnsupported && !IsDarkTextSupported())
                return;

            var window = Xamarin.Essentials.Platform.CurrentActivity.Window;
            if (window == null)
                return;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                window.SetStatusBarColor(color.ToAndroid());
            }
        }

        public void SetStatusBarTextColor(StatusBarTextColor statusBarTextColor)
        {
            var window = Xamarin.Essentials.Platform.CurrentActivity.Window;
            if (window == null)
                return;

            if (IsDarkTextSupported())
            {
                switch (statusBarTextColor)
                {
                    case StatusBarTextColor.LightText:
                        // Only the light-status-bar bit is cleared or set, so the other system UI
                        // visibility flags stay as they are; with the bit set, icons and text are
                        // drawn dark.
                        window.DecorView.SystemUiVisibility &= ~StatusBarVisibility.LightStatusBar;
                        break;
                    case StatusBarTextColor.DarkText:
                        window.DecorView.SystemUiVisibility |= StatusBarVisibility.LightStatusBar;
                        break;
                }
            }
        }

        public void ShowHideStatusBar(bool shouldShow)
        {
            // Unlike the other methods, this one also tolerates a null current activity.
            if (Xamarin.Essentials.Platform.CurrentActivity?.Window != null)
            {
                if (shouldShow)
                {
                    Xamarin.Essentials.Platform.CurrentActivity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
                }
                else
                {
                    Xamarin.Essentials.Platform.CurrentActivity.Window.AddFlags(WindowManagerFlags.Fullscreen);
                }
            }
        }

        /// <summary>
        /// 23 is the API level that brought the light status bar flag.
        /// </summary>
        private bool IsDarkTextSupported() => (int)Build.VERSION.SdkInt >= 23;
    }
}
