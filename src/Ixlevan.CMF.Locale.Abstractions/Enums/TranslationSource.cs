/*
 * Tags where translations came from, and is returned alongside them by
 * GetCachedOrFallbackTranslationsForLocale.
 */
namespace Ixlevan.CMF.Locale.Abstractions.Enums
{
    public enum TranslationSource
    {
        Fallback,
        HotCache,
        ColdCache,
        Preferred
    }
}
