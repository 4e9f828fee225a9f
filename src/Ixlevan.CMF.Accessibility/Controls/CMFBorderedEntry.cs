/*
 * Entry that only stores four bindable border settings; nothing here draws them, so they take
 * effect only where a renderer reads them. By default no border shows: curves off, width 0,
 * Color.Default and radius 0.
 */
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    /// <summary>
    /// Entry that can be drawn with a border and curved corners.
    /// </summary>
    public class CMFBorderedEntry : Entry
    {
        public static readonly BindableProperty IsCurvedCornersEnabledProperty =
            BindableProperty.Create(nameof(IsCurvedCornersEnabled), typeof(bool), typeof(CMFBorderedEntry), false);

        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(CMFBorderedEntry), 0);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CMFBorderedEntry), Color.Default);

        /// <summary>
        /// The default is written 0.0 because the property is typed double; Xamarin.Forms rejects a
        /// default value whose type does not match, so an int 0 here would throw when the property
        /// is created.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CMFBorderedEntry), 0.0);

        public bool IsCurvedCornersEnabled
        {
            get => (bool)GetValue(IsCurvedCornersEnabledProperty);
            set => SetValue(IsCurvedCornersEnabledProperty, value);
        }

        /// <summary>
        /// Border width in pixels.
        /// </summary>
        public int BorderWidth
        {
            get => (int)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        /// <summary>
        /// Color.Default stands for no colour chosen, leaving the border colour to whatever draws
        /// the control.
        /// </summary>
        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>
        /// Corner radius in dp.
        /// </summary>
        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
