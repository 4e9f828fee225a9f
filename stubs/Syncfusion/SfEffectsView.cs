// Stand-in for Syncfusion.Xamarin.Core's SfEffectsView (Syncfusion.XForms.EffectsView): a content
// view that shows touch effects and raises AnimationCompleted when an effect's animation ends. The
// device stand-in has no touches, so no animation runs there.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    public partial class SfEffectsView : ContentView
    {
#pragma warning disable CS0067 // raised when an animation ends; none runs on the device stand-in
        public event EventHandler AnimationCompleted;
#pragma warning restore CS0067
    }
}
