using System.Collections.Concurrent;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Colours the renderers share: the accent, the list item text colour and, per colour, its
    /// disabled form, worked out once and kept.
    /// </summary>
    public static class ColorCache
    {
        private static readonly ConcurrentDictionary<Color, Color> DisabledColors = new ConcurrentDictionary<Color, Color>();

        /// <summary>
        /// Xamarin.Forms' accent colour, which the platform sets from the app theme.
        /// </summary>
        public static Color AccentColor => Color.Accent;

        /// <summary>
        /// Primary text on a light list: black at 87% opacity.
        /// </summary>
        public static Color ListViewItemTextColor { get; } = Color.FromRgba(0, 0, 0, 0xDE);

        /// <summary>
        /// The colour at 38% of its opacity, as disabled controls are shown.
        /// </summary>
        public static Color GetDisabledColorFor(Color color) => DisabledColors.GetOrAdd(color, c => c.MultiplyAlpha(0.38));
    }
}
