using System.Linq;
using Android.Views.Accessibility;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using FormsApplication = Xamarin.Forms.Application;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Ixlevan.CMF.Accessibility.Tests
{
    /// <summary>
    /// The app as it starts on the Android device stand-in: Core.Init, Forms.Init, then the main
    /// activity shows the app's MainPage.
    /// </summary>
    internal static class AndroidDevice
    {
        private static readonly MainActivity Activity = new MainActivity();

        static AndroidDevice()
        {
            Core.Init();
            Forms.Init(Activity);
        }

        public static AccessibilityManager AccessibilityManager =>
            (AccessibilityManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.AccessibilityService);

        public static T Show<T>(T page) where T : Page
        {
            Activity.Start(new FormsApplication { MainPage = page });
            return page;
        }

        /// <summary>
        /// Shows the element on a page and gives its renderer's view.
        /// </summary>
        public static AView ShowInPage(View view)
        {
            Show(new ContentPage { Content = new StackLayout { Children = { view } } });
            return Platform.GetRenderer(view).View;
        }

        public static AView FirstChild(this AView view) => ((AViewGroup)view).GetChildAt(0);

        private sealed class MainActivity : FormsAppCompatActivity
        {
            public void Start(FormsApplication application) => this.LoadApplication(application);
        }
    }
}
