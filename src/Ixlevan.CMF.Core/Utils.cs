using Android.Content.Res;
using Android.Graphics;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Builds the tint lists the renderers set on native controls.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// One colour for every state.
        /// </summary>
        public static ColorStateList CreateColorStateList(Color color)
        {
            return new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
        }

        /// <summary>
        /// The enabled colour while enabled, the disabled colour while not, and the default colour
        /// for any other state.
        /// </summary>
        public static ColorStateList CreateColorStateList(Color enabled, Color disabled, Color defaultColor)
        {
            var states = new[]
            {
                new[] { Android.Resource.Attribute.StateEnabled },
                new[] { -Android.Resource.Attribute.StateEnabled },
                new int[0],
            };

            return new ColorStateList(states, new[] { enabled.ToArgb(), disabled.ToArgb(), defaultColor.ToArgb() });
        }
    }
}
