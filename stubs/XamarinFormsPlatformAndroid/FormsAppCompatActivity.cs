// Stand-in for the Xamarin.Forms Android platform: FormsAppCompatActivity, the activity that shows
// an application's MainPage, or the modal page pushed over it, as the platform does: it creates the
// page's renderers (a page shown before keeps its own), sends the page Appearing and the page it
// covers Disappearing, then lays the page out over the screen, natively and in Forms.
using System.Linq;
using Android.App;
using Xamarin.Forms;
using FormsApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
    public partial class FormsAppCompatActivity : Activity
    {
        private Page page;

        protected void LoadApplication(FormsApplication application)
        {
            FormsApplication.SetCurrentApplication(application);
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(FormsApplication.MainPage))
                {
                    this.SetPage(application.MainPage);
                }
            };
            application.ModalPushed += (sender, e) => this.SetPage(e.Modal);
            application.ModalPopped += (sender, e) => this.SetPage(application.MainPage.Navigation.ModalStack.LastOrDefault() ?? application.MainPage);
            this.SetPage(application.MainPage);
        }

        private void SetPage(Page newPage)
        {
            this.page?.SendDisappearing();
            this.page = newPage;
            if (newPage == null)
            {
                return;
            }

            IVisualElementRenderer renderer = Platform.GetRenderer(newPage) ?? Platform.CreateRendererWithContext(newPage, this);
            newPage.SendAppearing();
            var metrics = this.Resources.DisplayMetrics;
            newPage.Layout(new Rectangle(0, 0, metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density));
            renderer.View.Layout(0, 0, metrics.WidthPixels, metrics.HeightPixels);
        }
    }
}
