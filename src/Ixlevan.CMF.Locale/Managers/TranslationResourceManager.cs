/*
 * Supplies translations for a locale by combining a cache with a preferred provider and a fallback
 * provider, both found through the resource locator. GetTranslationsForLocale serves the cache
 * while the cache update manager says no update is due. Otherwise it asks the preferred provider
 * first and the fallback second, and writes only preferred-provider results back to the cache.
 * GetCachedOrFallbackTranslationsForLocale reads the fallback and the cache together and merges
 * keys that are missing from the cache out of the fallback.
 */
#nullable enable

using System;
using System.Threading.Tasks;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;

namespace Ixlevan.CMF.Locale.Managers
{
    /// <inheritdoc cref="ITranslationResourceManager" />
    public class TranslationResourceManager : LocaleBase, ITranslationResourceManager
    {

        private readonly ICacheUpdateManager cacheUpdateManager;
        private readonly ILocaleCacheService localeCacheService;
        private readonly ITranslationResourceLocator translationResourceLocator;

        public TranslationResourceManager(ICacheUpdateManager cacheUpdateManager,
                                          ILocaleCacheService localeCacheService,
                                          ILocaleLogger localeLogger,
                                          ITranslationResourceLocator translationResourceLocator) : base(
            localeLogger)
        {
            this.cacheUpdateManager = Guard.Against.Null(cacheUpdateManager, nameof(cacheUpdateManager));
            this.localeCacheService = Guard.Against.Null(localeCacheService, nameof(localeCacheService));
            this.translationResourceLocator = Guard.Against.Null(translationResourceLocator, nameof(translationResourceLocator));
        }

        /// <summary>
        /// Returns the translations with a flag saying whether to cache them, which is true only
        /// for a non-null preferred-provider result. If the preferred provider throws or gives
        /// null, this drops to the fallback, whose result is never flagged. An exception there is
        /// logged and gives (null, false).
        /// </summary>
        private async Task<(ILocalisedTranslations? translations, bool cache)> GetTranslationsFromProviders(
            ILocale locale)
        {
            try
            {
                var preferedProviderTranslations = await GetTranslationsFromPreferedProvider(locale);

                if (preferedProviderTranslations != null)
                {
                    return (preferedProviderTranslations, true);
                }
            } catch (Exception ex)
            {
                localeLogger.WriteError(ex, $"An error occurred retrieving translations from preferred provider for locale: {locale.PreferredName()}, resorting to fallback provider");
            }
                
            // This point is reached only when the preferred provider gave nothing or threw, and
            // the cache-updated time is cleared before the fallback is tried.
            cacheUpdateManager.ClearCacheUpdatedTime();
            
            try
            { 
                var fallbackResourceTranslations = await GetTranslationsFromFallbackProvider(locale);

                return (fallbackResourceTranslations, false);
            }
            catch (Exception ex)
            {
                localeLogger.WriteError(ex, $"An error occurred retrieving translations from fallback provider for locale: {locale.PreferredName()}");
                
                return (null, false);
            }
        }

        /// <summary>
        ///     Gets the translations from the prefered provider
        /// </summary>
        /// <param name="locale">The locale.</param>
        /// <returns></returns>
        private async Task<ILocalisedTranslations?> GetTranslationsFromPreferedProvider(ILocale locale)
        {
            var preferedProvider = translationResourceLocator.GetPreferedResourceProvider();

            // A missing preferred provider is logged as a warning, not an error, and sends the
            // caller on to the fallback.
            if (preferedProvider == null)
            {
                localeLogger.WriteWarning($"No preferred provider found to supply translations");
                return null;
            }

            return await preferedProvider.GetTranslationsForLocale(locale);
        }

        /// <summary>
        ///     Gets the translations from fallback provider.
        /// </summary>
        /// <param name="locale">The locale.</param>
        /// <returns></returns>
        private async Task<ILocalisedTranslations?> GetTranslationsFromFallbackProvider(ILocale locale)
        {
            var fallbackProvider = translationResourceLocator.GetFallbackResourceProvider();

            // With no fallback provider this returns null, which callers treat as having no
            // translations.
            if (fallbackProvider == null)
            {
                localeLogger.WriteWarning($"No fallback provider found, unable to localise locale: {locale.LocaleName}");
                return null;
            }

            return await fallbackProvider.GetTranslationsForLocale(locale);
        }

        /// <inheritdoc />
        public async Task<(TranslationSource source, ILocalisedTranslations? translations)>
            GetCachedOrFallbackTranslationsForLocale(ILocale locale)
        {
            //Get translations first just in case we need them, but also to get the lated version when refreshing the cache
            var fallbackTranslations = await GetTranslationsFromFallbackProvider(locale);
                
            // Exceptions from the fallback provider or from this cache read are not caught here,
            // so they reach the caller.
            var cachedTranslations = await localeCacheService.GetTranslationsFromCache(locale);

            // When the cache has translations, the source is ColdCache if the cache update manager
            // says an update is due, and HotCache otherwise. With no cached translations the
            // source is Fallback, even if the fallback result is null.
            if (cachedTranslations != null)
            {
                if (fallbackTranslations != null)
                {
                    //Add anything that was in the fallback storage but isn't present in the current cached locale - ensures any new translations for the supported languages are present
                    foreach (var translation in fallbackTranslations.Translations)
                    {
                        // Keys already in the cache keep their cached value, and only absent keys
                        // are copied from the fallback. For example, cached {a:1} and fallback
                        // {a:2, b:3} give {a:1, b:3}. This changes the dictionary of the object
                        // returned by the cache service in place.
                        if (!cachedTranslations.Translations.ContainsKey(translation.Key))
                        {
                            cachedTranslations.Translations.Add(translation.Key, translation.Value);
                        }
                    }
                }
                
                //Cached translations are valid
                return (cacheUpdateManager.CanUpdateCache() ? TranslationSource.ColdCache : TranslationSource.HotCache, cachedTranslations);
            }

            //Fallback storage translations were used
            return (TranslationSource.Fallback, fallbackTranslations);
        }

        /// <inheritdoc />
        public async Task<ILocalisedTranslations?> GetTranslationsForLocale(ILocale locale)
        {
            // While no update is due, a cached result is returned directly. A cache miss, or an
            // update that is due, goes on to the providers.
            if (!cacheUpdateManager.CanUpdateCache())
            {
                var currentTranslations = await localeCacheService.GetTranslationsFromCache(locale);

                if (currentTranslations != null)
                {
                    return currentTranslations;
                }
            }

            localeLogger.WriteInformation("Updating translations from configured providers");
            // The provider step catches its own exceptions, so failures arrive here as a null
            // result.
            var translationResults = await GetTranslationsFromProviders(locale);

            // Fallback storage failed
            if (translationResults.translations == null)
            {
                localeLogger.WriteWarning("No translations were found from configured providers for locale: " + locale.PreferredName());
                return null;
            }

            // Only preferred-provider results are written to the cache. A failed write is logged,
            // but the translations are still returned.
            if (translationResults.cache)
            {
                if (!await localeCacheService.WriteTranslationsToCache(translationResults.translations))
                {
                    localeLogger.WriteWarning(
                        $"Failed to cache translations for locale: {locale.PreferredName()}");
                }
            }

            return translationResults.translations;
        }
    }
}
