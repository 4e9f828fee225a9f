/*
 * Moves Android elevation values between Xamarin.Forms elements and native views, and does nothing
 * below Lollipop. SetElevation copies an element's platform-specific elevation onto a view. The
 * two GetElevation overloads read it from either side and return null for null input, for older
 * platforms, or for elements without platform configuration.
 */
namespace Ixlevan.CMF.Core.Platforms.Android.Helpers
{
    using global::Android.Views;
    using Xamarin.Forms;
    using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
    using VisualElement = Xamarin.Forms.VisualElement;

    public static class ElevationHelper
    {
        /// <summary>
        /// Filled on the first read of IsLollipopOrNewer and reused after that.
        /// </summary>
        private static bool? s_isLollipopOrNewer;

        internal static bool IsLollipopOrNewer
        {
            get
            {
                if (!s_isLollipopOrNewer.HasValue)
                {
                    s_isLollipopOrNewer = global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.Lollipop;
                }

                return s_isLollipopOrNewer.Value;
            }
        }

        public static void SetElevation(global::Android.Views.View view, VisualElement element)
        {
            if (view == null || element == null || !IsLollipopOrNewer)
            {
                return;
            }

            // The cast yields null for elements without platform configuration, and a null
            // elevation leaves the view's current elevation untouched.
            var elevation = (element as IElementConfiguration<VisualElement>)?.On<Xamarin.Forms.PlatformConfiguration.Android>().GetElevation();

            if (!elevation.HasValue)
            {
                return;
            }

            view.Elevation = elevation.Value;
        }

        internal static float? GetElevation(global::Android.Views.View view)
        {
            if (view == null || !IsLollipopOrNewer)
            {
                return default(float?);
            }

            return view.Elevation;
        }

        internal static float? GetElevation(VisualElement element)
        {
            if (element == null || !IsLollipopOrNewer)
            {
                return default(float?);
            }

            var config = element as IElementConfiguration<VisualElement>;

            if (config == null)
            {
                return default(float?);
            }

            return config.On<Xamarin.Forms.PlatformConfiguration.Android>().GetElevation();
        }
    }
}
