// Stand-in for Mono.Android: Android.Content.Res.Resources, the device's resources; its display
// is a 1080 x 1920 pixel screen at density 3 (xxhdpi).
using Android.Util;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics { Density = 3f, WidthPixels = 1080, HeightPixels = 1920 };
    }
}
