using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Attached TintColor for a Slider, read by CMFSliderRenderer. Color.Default keeps the platform
    /// look.
    /// </summary>
    public static class SliderProperties
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(SliderProperties), Color.Default);

        public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);

        public static void SetTintColor(BindableObject view, Color value) => view.SetValue(TintColorProperty, value);
    }
}
