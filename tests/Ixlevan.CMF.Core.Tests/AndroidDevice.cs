using Android.App;
using Ixlevan.CMF.Core;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
[assembly: ExportRenderer(typeof(TimePicker), typeof(CMFTimePickerRenderer))]

namespace Ixlevan.CMF.Core.Tests
{
    /// <summary>
    /// The app as it starts on the Android device stand-in: its activity is created
    /// (Xamarin.Essentials' Platform.Init), then Forms.Init registers the renderers and effects of
    /// the loaded assemblies, this one's and Ixlevan.CMF.Core's.
    /// </summary>
    internal static class AndroidDevice
    {
        public static readonly Activity Activity = new Activity();

        static AndroidDevice()
        {
            _ = typeof(Events).Assembly;
            Xamarin.Essentials.Platform.Init(Activity, null);
            Forms.Init(Activity);
        }

        /// <summary>
        /// Renders the view on a page as the platform does when the page is shown, and gives
        /// the view's native view.
        /// </summary>
        public static AView Show(View view)
        {
            Platform.CreateRendererWithContext(new ContentPage { Content = new StackLayout { Children = { view } } }, Activity);
            return Platform.GetRenderer(view).View;
        }

        public static T Service<T>(string name) where T : Java.Lang.Object =>
            (T)Android.App.Application.Context.GetSystemService(name);
    }
}
