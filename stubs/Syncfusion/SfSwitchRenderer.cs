// Stand-in for Syncfusion.Xamarin.Buttons' Android renderer of SfSwitch
// (Syncfusion.XForms.Android.Buttons.SfSwitchRenderer), registered for SfSwitch.
using Android.Content;
using Syncfusion.XForms.Android.Buttons;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SfSwitch), typeof(SfSwitchRenderer))]

namespace Syncfusion.XForms.Android.Buttons
{
    public partial class SfSwitchRenderer : VisualElementRenderer<View>
    {
        /// <summary>
        /// This renderer creates no native switch, unlike Syncfusion's.
        /// </summary>
        public SfSwitchRenderer(Context context)
            : base(context)
        {
        }
    }
}
