// Stand-in for Mono.Android: Android.OS.Build (the device runs Android 11, API 30; SdkInt can be
// set to run as a device of another API level) and Android.OS.Bundle.
namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Kitkat = 19,
        Lollipop = 21,
        O = 26,
        R = 30,
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.R;
        }
    }

    public partial class Bundle : Java.Lang.Object
    {
    }
}
