// Stand-in for Mono.Android: Android.OS.Build (the device runs Android 11, API 30) and
// Android.OS.Bundle.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        R = 30,
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    public partial class Bundle : Java.Lang.Object
    {
    }
}
