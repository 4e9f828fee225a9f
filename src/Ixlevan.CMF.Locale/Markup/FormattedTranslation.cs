/*
 * XAML markup extension translating a key formatted with its Parameters value.
 */
namespace Ixlevan.CMF.Locale.Markup
{
    public class FormattedTranslation : MultipleParameterLocaleServiceExtension
    {
        public override bool UseAccessibilityKey => false;

        public FormattedTranslation()
        {
        }
    }
}
