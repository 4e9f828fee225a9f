// Stand-in for Rg.Plugins.Popup: PopupPage (Rg.Plugins.Popup.Pages), a content page shown over the
// app's pages, and its Android PopupPageRenderer (Rg.Plugins.Popup.Droid.Renderers), registered
// for PopupPage.
using Android.Content;
using Rg.Plugins.Popup.Droid.Renderers;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(PopupPage), typeof(PopupPageRenderer))]

namespace Rg.Plugins.Popup.Pages
{
    public partial class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Droid.Renderers
{
    public partial class PopupPageRenderer : PageRenderer
    {
        public PopupPageRenderer(Context context)
            : base(context)
        {
        }
    }
}
