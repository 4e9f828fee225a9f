// Stand-in for Syncfusion.Xamarin.Core's Android renderer of SfEffectsView
// (Syncfusion.XForms.Android.EffectsView.SfEffectsViewRenderer), registered for SfEffectsView.
using Android.Content;
using Syncfusion.XForms.Android.EffectsView;
using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SfEffectsView), typeof(SfEffectsViewRenderer))]

namespace Syncfusion.XForms.Android.EffectsView
{
    public partial class SfEffectsViewRenderer : VisualElementRenderer<View>
    {
        /// <summary>
        /// This renderer adds no drawing; Syncfusion's draws the touch effects.
        /// </summary>
        public SfEffectsViewRenderer(Context context)
            : base(context)
        {
        }
    }
}
