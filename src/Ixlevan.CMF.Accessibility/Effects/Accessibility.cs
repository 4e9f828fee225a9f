using System.Linq;
using Ixlevan.CMF.Accessibility.Enums;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Effects
{
    /// <summary>
    /// Attached screen-reader traits. Setting a trait on an element adds the platform's
    /// AccessibilityEffect to it, which applies the trait when it attaches.
    /// </summary>
    public static class Accessibility
    {
        /// <summary>
        /// The resolution group and name the platform effect is exported under.
        /// </summary>
        public const string EffectId = "Ixlevan.CMF.AccessibilityEffect";

        public static readonly BindableProperty AccessibilityTraitsProperty =
            BindableProperty.CreateAttached("AccessibilityTraits", typeof(AccessibilityTrait), typeof(Accessibility), AccessibilityTrait.None, propertyChanged: OnAccessibilityTraitsChanged);

        public static AccessibilityTrait GetAccessibilityTraits(BindableObject view) => (AccessibilityTrait)view.GetValue(AccessibilityTraitsProperty);

        public static void SetAccessibilityTraits(BindableObject view, AccessibilityTrait value) => view.SetValue(AccessibilityTraitsProperty, value);

        private static void OnAccessibilityTraitsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is Element element && !element.Effects.Any(effect => effect.ResolveId == EffectId))
            {
                element.Effects.Add(Effect.Resolve(EffectId));
            }
        }
    }
}
