/*
 * Offers two asynchronous lookups of a locale's translations.
 * GetCachedOrFallbackTranslationsForLocale also returns a TranslationSource that tags where the
 * returned translations came from, so callers can tell a cache hit from a fallback.
 */
using Ixlevan.CMF.Locale.Abstractions.Enums;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ITranslationResourceManager
    {
        Task<(TranslationSource source, ILocalisedTranslations translations)> GetCachedOrFallbackTranslationsForLocale(ILocale locale);
        Task<ILocalisedTranslations> GetTranslationsForLocale(ILocale locale);
    }
}
