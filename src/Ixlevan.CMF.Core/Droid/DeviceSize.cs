/*
 * Reads the screen size in pixels once, when an instance is constructed, and keeps it in two
 * read-only properties. On API 11 or newer it asks the default display for its real size and falls
 * back to the display's Height and Width when that method is missing. Older versions read display
 * metrics instead.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Ixlevan.CMF.Core.Droid
{
    public class DeviceSize : IDeviceSize
    {
        public DeviceSize()
        {
            IWindowManager windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();

            if ((int)Build.VERSION.SdkInt >= 11)
            {
                Point sizeInPixels = new Point();
                // GetRealSize reports the full display size without subtracting system
                // decorations; a NoSuchMethodError sends control to the older Height and Width
                // properties.
                try
                {
                    windowManager.DefaultDisplay.GetRealSize(sizeInPixels);
                    ScreenHeight = sizeInPixels.Y;
                    ScreenWidth = sizeInPixels.X;
                }
                catch (Java.Lang.NoSuchMethodError)
                {
                    ScreenHeight = windowManager.DefaultDisplay.Height;
                    ScreenWidth = windowManager.DefaultDisplay.Width;
                }
            }
            else
            {
                var displayMetricsInPixels = new DisplayMetrics();
                windowManager.DefaultDisplay.GetMetrics(displayMetricsInPixels);
                ScreenHeight = displayMetricsInPixels.HeightPixels;
                ScreenWidth = displayMetricsInPixels.WidthPixels;
            }
        }

        public int ScreenWidth { get; private set; }

        public int ScreenHeight { get; private set; }
    }
}
