/*
 * XAML markup extension translating its key with the plain lookup.
 */
namespace Ixlevan.CMF.Locale.Markup
{
    public class Translation : SingleParameterLocaleServiceExtension
    {
        public override bool UseAccessibilityKey => false;

        public Translation()
        {
        }
    }
}
