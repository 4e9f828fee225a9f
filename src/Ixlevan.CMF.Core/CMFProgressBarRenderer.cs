/*
 * Colors Xamarin.Forms progress bars on Android from the attached TintColor property. Before
 * Lollipop it uses a SrcAtop color filter on the progress drawable, and an unset tint falls back
 * to ColorCache.AccentColor. From Lollipop on it sets a progress tint list plus a gray background
 * tint, and an unset tint leaves the bar unchanged. Only before Lollipop is the filter redone when
 * IsEnabled changes.
 */
using Android.Content;
using Android.OS;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Ixlevan.CMF.Core.Licensing;

namespace Ixlevan.CMF.Core
{
    public class CMFProgressBarRenderer : ProgressBarRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            LicenseVerifier.VerifyCMFLicensed();

            base.OnElementChanged(e);

            if (Control != null && e.NewElement != null)
            {
                var progressColor = GetProgressColor(Element);
                // On Lollipop and later a default color skips all tinting. Before Lollipop,
                // GetProgressColor has already swapped in the accent color.
                if (progressColor != Xamarin.Forms.Color.Default)
                {
                    if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                    {
                        SetColorFilter(e.NewElement.IsEnabled ? progressColor : ColorCache.GetDisabledColorFor(progressColor));
                    }
                    else
                    {
                        var tintColor = progressColor.ToAndroid();
                        var disabledTintColor = ColorCache.GetDisabledColorFor(progressColor).ToAndroid();
                        // The track behind the progress is tinted a fixed gray, independent of the
                        // chosen color.
                        Control.ProgressBackgroundTintList = Utils.CreateColorStateList(Android.Graphics.Color.Gray);
                        Control.ProgressBackgroundTintMode = PorterDuff.Mode.SrcAtop;
                        // The state list gets the enabled color, the disabled shade and the
                        // enabled color again, matching the activity indicator renderer.
                        Control.ProgressTintList = Utils.CreateColorStateList(tintColor, disabledTintColor, tintColor);
                        Control.ProgressTintMode = PorterDuff.Mode.SrcAtop;
                    }
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop && e.PropertyName == "IsEnabled")
            {
                var progress = GetProgressColor(Element);
                if (progress != Xamarin.Forms.Color.Default)
                {
                    SetColorFilter(Element.IsEnabled ? progress : ColorCache.GetDisabledColorFor(progress));
                }
            }
        }

        private void SetColorFilter(Xamarin.Forms.Color tintColor)
        {
            // Without a progress drawable the filter step is skipped.
            if (Control.ProgressDrawable != null)
                Control.ProgressDrawable.SetColorFilter(new PorterDuffColorFilter(tintColor.ToAndroid(), PorterDuff.Mode.SrcAtop));
        }

        private Xamarin.Forms.Color GetProgressColor(ProgressBar progress)
        {
            var progressColor = ProgressBarProperties.GetTintColor(progress);
            // The accent fallback applies only before Lollipop. On newer versions Default is
            // returned, and OnElementChanged then applies no tint.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop && progressColor == Xamarin.Forms.Color.Default)
                progressColor = ColorCache.AccentColor;
            return progressColor;
        }

        public CMFProgressBarRenderer(Context context) : base(context)
        {
        }
    }
}
