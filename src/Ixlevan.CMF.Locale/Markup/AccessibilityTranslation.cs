/*
 * XAML markup extension whose translations use the accessibility variant of the key.
 */
namespace Ixlevan.CMF.Locale.Markup
{
    public class AccessibilityTranslation : SingleParameterLocaleServiceExtension
    {
        public override bool UseAccessibilityKey => true;

        public AccessibilityTranslation()
        {
        }
    }
}
