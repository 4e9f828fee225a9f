/*
 * Reads a locale's translations from a cache and writes them back asynchronously. The write
 * reports success as a boolean, and its locale comes from the translations object.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleCacheService
    {
        Task<ILocalisedTranslations> GetTranslationsFromCache(ILocale locale);

        Task<bool> WriteTranslationsToCache(ILocalisedTranslations localisedTranslations);
    }
}
