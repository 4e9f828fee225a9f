// Stand-in for Syncfusion.Xamarin.Core's SfEffectsView (Syncfusion.XForms.EffectsView): a content
// view that shows touch effects and raises AnimationCompleted when an effect's animation ends. The
// device stand-in has no touches, so no animation runs there.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.EffectsView
{
    public partial class SfEffectsView : ContentView
    {
        public event EventHandler AnimationCompleted;

        protected virtual void OnAnimationCompleted() => this.AnimationCompleted?.Invoke(this, EventArgs.Empty);
    }
}
