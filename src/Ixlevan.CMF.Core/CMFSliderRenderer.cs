/*
 * Applies a per-slider tint colour to the native Android slider, using colour filters below
 * Lollipop and tint lists on Lollipop and later. OnElementChanged resolves the colour through
 * GetSliderColor and applies it once. Below Lollipop, OnElementPropertyChanged reapplies the
 * filter when IsEnabled changes, swapping in a disabled shade.
 */
using System.ComponentModel;
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Color = Xamarin.Forms.Color;

namespace Ixlevan.CMF.Core
{
    public class CMFSliderRenderer : SliderRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            // The license check runs before any native setup happens.
            LicenseVerifier.VerifyCMFLicensed();
            base.OnElementChanged(e);

            if (Control != null)
            {
                var color = GetSliderColor(e.NewElement);
                // Color.Default means no tint, so the platform's own slider colours are left
                // alone.
                if (color != Color.Default)
                {
                    // Older versions lack the tint-list properties, so both drawables get a
                    // SrcAtop colour filter instead.
                    if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop)
                    {
                        SetColorFilter(Element.IsEnabled ? color : ColorCache.GetDisabledColorFor(color));
                    }
                    else
                    {
                        var baseColor = color.ToAndroid();
                        // Halves the luminosity, for example 0.6 becomes 0.6 - 0.3 = 0.3, giving a
                        // darker shade for the middle entry of the state list.
                        var hpBarColorBg = color.AddLuminosity(-color.Luminosity / 2).ToAndroid();

                        // The unfilled track is always tinted gray, whatever the chosen colour.
                        Control.ProgressBackgroundTintList = Utils.CreateColorStateList(Android.Graphics.Color.Gray);
                        Control.ProgressBackgroundTintMode = PorterDuff.Mode.SrcAtop;

                        // The progress bar and the thumb share one state list, so they always show
                        // the same colour.
                        var list = Utils.CreateColorStateList(baseColor, hpBarColorBg, baseColor);

                        Control.ProgressTintList = list;
                        Control.ProgressTintMode = PorterDuff.Mode.SrcAtop;

                        Control.ThumbTintList = list;
                        Control.ThumbTintMode = PorterDuff.Mode.SrcAtop;
                    }
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only the pre-Lollipop path needs reapplying here; the tint lists set in
            // OnElementChanged are not touched again.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop && e.PropertyName == Xamarin.Forms.Slider.IsEnabledProperty.PropertyName)
            {
                Color color = GetSliderColor(Element);

                if (color != Color.Default)
                {
                    SetColorFilter(Element.IsEnabled ? color : ColorCache.GetDisabledColorFor(color));
                }
            }
        }

        /// <summary>
        /// The progress drawable and the thumb are each checked for null on their own, so a missing
        /// thumb still leaves the track tinted.
        /// </summary>
        void SetColorFilter(Color tintColor)
        {
            if (Control.ProgressDrawable != null)
                Control.ProgressDrawable.SetColorFilter(
                    new PorterDuffColorFilter(tintColor.ToAndroid(), PorterDuff.Mode.SrcAtop));

            if (Control.Thumb != null)
                Control.Thumb.SetColorFilter(
                    new PorterDuffColorFilter(tintColor.ToAndroid(), PorterDuff.Mode.SrcAtop));
        }

        Color GetSliderColor(Slider slider)
        {
            var color = SliderProperties.GetTintColor(slider);

            // Below Lollipop an unset tint falls back to the accent colour, so those sliders are
            // always filtered; later versions return Default unchanged.
            if (Android.OS.Build.VERSION.SdkInt < Android.OS.BuildVersionCodes.Lollipop && color == Color.Default)
            {
                color = ColorCache.AccentColor;
            }

            return color;
        }

        public CMFSliderRenderer(Android.Content.Context context) : base(context)
        {
        }
    }
}
