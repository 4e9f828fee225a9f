// Stand-in for the Xamarin.Forms Android platform: the renderers of pages, of the navigation page
// (its current page appears as it is pushed or popped to, and the page it replaces disappears), of
// the master-detail page (a drawer layout whose drawer is the master's view, kept in step with
// IsPresented), of the frame and of the entry (an EditText control), registered as the platform
// registers its own.
#pragma warning disable CS0618 // MasterDetailPage is obsolete; the platform still renders it
using System.ComponentModel;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(Page), typeof(PageRenderer))]
[assembly: ExportRenderer(typeof(NavigationPage), typeof(NavigationPageRenderer))]
[assembly: ExportRenderer(typeof(MasterDetailPage), typeof(MasterDetailRenderer))]
[assembly: ExportRenderer(typeof(Frame), typeof(FrameRenderer))]
[assembly: ExportRenderer(typeof(Entry), typeof(EntryRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public partial class PageRenderer : VisualElementRenderer<Page>
    {
        public PageRenderer(Context context)
            : base(context)
        {
        }
    }

    public partial class NavigationPageRenderer : VisualElementRenderer<NavigationPage>
    {
        private Page currentPage;

        public NavigationPageRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NavigationPage> e)
        {
            base.OnElementChanged(e);
            this.currentPage = e.NewElement.CurrentPage;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == NavigationPage.CurrentPageProperty.PropertyName)
            {
                this.currentPage?.SendDisappearing();
                this.currentPage = this.Element.CurrentPage;
                this.currentPage?.SendAppearing();
            }
        }
    }

    public partial class MasterDetailRenderer : VisualElementRenderer<MasterDetailPage>
    {
        private AView openDrawerView;

        public MasterDetailRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// Open state is only this field here, while the platform's renderer is an Android
        /// DrawerLayout that tracks its drawer itself.
        /// </summary>
        public bool IsDrawerOpen(AView drawerView) => drawerView != null && this.openDrawerView == drawerView;

        public virtual void OpenDrawer(AView drawerView)
        {
            this.openDrawerView = drawerView;
            this.Element.IsPresented = true;
        }

        public virtual void CloseDrawer(AView drawerView)
        {
            if (this.openDrawerView == drawerView)
            {
                this.openDrawerView = null;
            }

            this.Element.IsPresented = false;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<MasterDetailPage> e)
        {
            base.OnElementChanged(e);
            this.OnElementChanged(e.OldElement, e.NewElement);
        }

        protected virtual void OnElementChanged(VisualElement oldElement, VisualElement newElement)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == FlyoutPage.IsPresentedProperty.PropertyName)
            {
                AView drawerView = Platform.GetRenderer(this.Element.Master)?.View;
                if (!this.Element.IsPresented)
                {
                    this.CloseDrawer(drawerView);
                }
                else if (!this.IsDrawerOpen(drawerView))
                {
                    this.OpenDrawer(drawerView);
                }
            }
        }
    }

    public partial class FrameRenderer : VisualElementRenderer<Frame>
    {
        /// <summary>
        /// Draws no border, corners or shadow here, unlike the platform's frame renderer.
        /// </summary>
        public FrameRenderer(Context context)
            : base(context)
        {
        }
    }

    public partial class EntryRenderer : ViewRenderer<Entry, EditText>
    {
        public EntryRenderer(Context context)
            : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (this.Control == null)
            {
                // Only the EditText is made here; the Entry's text, colours and keyboard are not
                // copied to it as the platform does.
                this.SetNativeControl(new EditText(this.Context));
            }
        }
    }
}
