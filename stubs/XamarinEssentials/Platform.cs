// Stand-in for Xamarin.Essentials' Android platform: Platform.CurrentActivity, the activity
// running in front. Platform.Init, called by the app's activity when it is created, makes it the
// current activity.
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        public static Activity CurrentActivity { get; private set; }

        public static void Init(Activity activity, Bundle bundle) => CurrentActivity = activity;
    }
}
