/*
 * Converts a locale's translations to a string and back. Deserialising takes the locale as its own
 * argument, separate from the string.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleCacheSerializer
    {
        string SerializeTranslations(ILocalisedTranslations translations);

        ILocalisedTranslations DeserializeTranslations(ILocale locale, string translations);
    }
}
