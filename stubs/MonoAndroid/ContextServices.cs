// Stand-in for Mono.Android: the rest of Android.Content.Context that part 008 calls: the alarm,
// notification, window and input method services (one each on the device), the app's package
// name, application context, assets and package manager, and starting an activity; and
// Android.Content.Res' Configuration (the screen's orientation) and AssetManager.
using System.Reflection;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Content
{
    public partial class Context
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string WindowService = "window";
        public const string InputMethodService = "input_method";

        private static readonly PackageManager DevicePackageManager = new PackageManager();
        private static readonly AssetManager AppAssets = new AssetManager();

        static Context()
        {
            SystemServices[AlarmService] = new AlarmManager();
            SystemServices[NotificationService] = new NotificationManager();
            SystemServices[WindowService] = new WindowManager();
            SystemServices[InputMethodService] = new InputMethodManager();
        }

        /// <summary>
        /// The app's package: the name of the program that runs it.
        /// </summary>
        public virtual string PackageName => (Assembly.GetEntryAssembly()?.GetName().Name ?? "app").ToLowerInvariant();

        public virtual Context ApplicationContext => Application.Context;

        public virtual AssetManager Assets => AppAssets;

        public virtual PackageManager PackageManager => DevicePackageManager;

        /// <summary>
        /// Starts the activity the intent names, or the installed activity that takes it; throws
        /// ActivityNotFoundException when there is none.
        /// </summary>
        public virtual void StartActivity(Intent intent) => this.PackageManager.StartActivity(intent);
    }
}

namespace Android.Content.Res
{
    public enum Orientation
    {
        Portrait = 1,
        Landscape = 2,
    }

    public partial class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public partial class Resources
    {
        public Configuration Configuration { get; } = new Configuration();
    }

    /// <summary>
    /// The app's bundled files.
    /// </summary>
    public partial class AssetManager : Java.Lang.Object
    {
    }
}
