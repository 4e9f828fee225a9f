using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Attached HeaderFooterTextColor for a TableView, read by CMFTableViewRenderer for its
    /// section headers. Color.Default keeps the platform colours.
    /// </summary>
    public static class TableViewProperties
    {
        public static readonly BindableProperty HeaderFooterTextColorProperty =
            BindableProperty.CreateAttached("HeaderFooterTextColor", typeof(Color), typeof(TableViewProperties), Color.Default);

        public static Color GetHeaderFooterTextColor(BindableObject view) => (Color)view.GetValue(HeaderFooterTextColorProperty);

        public static void SetHeaderFooterTextColor(BindableObject view, Color value) => view.SetValue(HeaderFooterTextColorProperty, value);
    }
}
