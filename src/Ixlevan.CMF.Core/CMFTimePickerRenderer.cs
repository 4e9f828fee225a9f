/*
 * Hands the Android time picker's element changes, property changes, size changes and disposal to
 * a shared PickerRendererHelper. In each override the base call comes first and the helper call
 * second, so the helper always sees the native control in its updated state.
 */
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms.Platform.Android;
using FormsTimePicker = Xamarin.Forms.TimePicker;

namespace Ixlevan.CMF.Core
{
    public class CMFTimePickerRenderer : TimePickerRenderer
    {
        readonly PickerRendererHelper<FormsTimePicker, EditText> _helper;

        public CMFTimePickerRenderer(Context context) : base(context)
        {
            // The helper receives SetTextAlignment as a callback, which is its only way to write
            // gravity onto the native EditText.
            _helper = new PickerRendererHelper<FormsTimePicker, EditText>(this, SetTextAlignment, context);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<FormsTimePicker> e)
        {
            base.OnElementChanged(e);
            _helper.OnElementChangedHandler(e);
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
            base.Dispose(disposing);
            // The helper is disposed after the base renderer, whatever the value of disposing.
            _helper.Dispose();
        }

        private void SetTextAlignment(GravityFlags gravity)
        {
            // Control is only usable once the base renderer has created the native view.
            Control.Gravity = gravity;
        }
    }
}
