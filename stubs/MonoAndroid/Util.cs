// Stand-in for Mono.Android: Android.Util's DisplayMetrics, TypedValue.ApplyDimension and
// StateSet.WildCard.
using System.Collections.Generic;

namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }

        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }

    public enum ComplexUnitType
    {
        Dip = 1,
    }

    public static partial class TypedValue
    {
        /// <summary>
        /// Converts a value in the given unit to pixels.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) =>
            unit == ComplexUnitType.Dip ? value * metrics.Density : value;
    }

    public static partial class StateSet
    {
        /// <summary>
        /// The state set that matches every state: it requires none.
        /// </summary>
        public static IList<int> WildCard => new int[0];
    }
}
namespace Android
{
    public static partial class Resource
    {
        public static partial class Attribute
        {
            public const int StateFocused = 16842908;
        }
    }
}
