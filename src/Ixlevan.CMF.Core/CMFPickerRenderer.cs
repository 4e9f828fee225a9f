/*
 * Android picker renderer that hands element, property, size and disposal events to a
 * PickerRendererHelper. It passes the helper a callback that sets the EditText's gravity. Each
 * override calls the base first, except Dispose, which disposes the helper before the base.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Ixlevan.CMF.Core.Licensing;

namespace Ixlevan.CMF.Core
{
    public class CMFPickerRenderer : PickerRenderer
    {
        private readonly PickerRendererHelper<Picker, EditText> _helper;

        public CMFPickerRenderer(Context context) : base(context)
        {
            _helper = new PickerRendererHelper<Picker, EditText>(this, SetTextAlignment, context);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            LicenseVerifier.VerifyCMFLicensed();
            base.OnElementChanged(e);
            _helper.OnElementChangedHandler(e);

            if (Control != null)
            {
                // Both focus flags are cleared after the helper has run, so the EditText cannot
                // take focus, whether through navigation or through touch.
                Control.Focusable = false;
                Control.FocusableInTouchMode = false;
            }
        }

        private void SetTextAlignment(GravityFlags gravity)
        {
            Control.Gravity = gravity;
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            
            _helper.OnElementPropertyChangedHandler(sender, e);
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            _helper.OnSizeChangedHandler(w, h, oldw, oldh);
        }

        protected override void Dispose(bool disposing)
        {
            // The helper, which holds a reference to this renderer, is disposed before the base
            // renderer.
            _helper.Dispose();
            base.Dispose(disposing);
        }
    }
}
