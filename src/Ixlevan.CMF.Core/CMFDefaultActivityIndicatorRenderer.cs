/*
 * Tints Xamarin.Forms activity indicators on Android with the element's color. Before Lollipop it
 * uses a multiply color filter on the indeterminate drawable; from Lollipop on it sets an
 * indeterminate tint list. A default color leaves the native styling untouched. Before Lollipop
 * the filter is reapplied whenever IsEnabled changes, switching to the disabled shade from
 * ColorCache.
 */
using Android.Content;
using Android.OS;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Ixlevan.CMF.Core.Licensing;

namespace Ixlevan.CMF.Core
{
    public class CMFDefaultActivityIndicatorRenderer : ActivityIndicatorRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ActivityIndicator> e)
        {
            LicenseVerifier.VerifyCMFLicensed();

            base.OnElementChanged(e);

            // Without a native control or a new element there is nothing to tint.
            if (Control == null || e.NewElement == null)
                return;

            var newColor = e.NewElement.Color;
            if (newColor == Xamarin.Forms.Color.Default)
                return;

            // Before Lollipop the drawable's color filter is the only tinting means used here, so
            // a missing drawable ends the work.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
            {
                if (Control.IndeterminateDrawable == null)
                    return;
                SetColorFilter(e.NewElement.IsEnabled ? newColor : ColorCache.GetDisabledColorFor(newColor));
            }
            else
            {
                var tintColor = newColor.ToAndroid();
                var disabledTintColor = ColorCache.GetDisabledColorFor(newColor).ToAndroid();
                // The state list gets the enabled color, the disabled shade and the enabled color
                // again. SrcAtop paints the tint over the drawable's own pixels.
                Control.IndeterminateTintList = Utils.CreateColorStateList(tintColor, disabledTintColor, tintColor);
                Control.IndeterminateTintMode = PorterDuff.Mode.SrcAtop;
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only IsEnabled changes before Lollipop are handled here. On newer versions the
            // disabled shade already went into the tint list set in OnElementChanged.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop || e.PropertyName != "IsEnabled")
                return;

            var newColor = Element.Color;
            if (newColor == Xamarin.Forms.Color.Default)
                return;
            SetColorFilter(Element.IsEnabled ? newColor : ColorCache.GetDisabledColorFor(newColor));
        }

        private void SetColorFilter(Xamarin.Forms.Color tintColor)
        {
            Control.IndeterminateDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor.ToAndroid(),
                PorterDuff.Mode.Multiply));
        }

        public CMFDefaultActivityIndicatorRenderer(Context context)
            : base(context)
        {
        }
    }
}
