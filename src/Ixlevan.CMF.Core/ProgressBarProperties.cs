using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Attached TintColor for a ProgressBar, read by CMFProgressBarRenderer. Color.Default keeps the platform
    /// look.
    /// </summary>
    public static class ProgressBarProperties
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(ProgressBarProperties), Color.Default);

        public static Color GetTintColor(BindableObject view) => (Color)view.GetValue(TintColorProperty);

        public static void SetTintColor(BindableObject view, Color value) => view.SetValue(TintColorProperty, value);
    }
}
