/*
 * Reads and writes cached translation files through the locale file manager. A read first picks
 * one file from the cache directory by matching on the locale's names, then parses it. A write
 * names the file by language or by preferred name, depending on configuration, and on success
 * marks the cache as updated through the shared cache update manager. Read failures come back as
 * null, and a write that is disabled or fails comes back as false.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Exceptions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: LocaleCacheService.cs
	/// Purpose: Reads and writes cached translations
	/// </summary>
	public class LocaleCacheService : LocaleBase, ILocaleCacheService
	{
        private readonly ICacheUpdateManager cacheUpdateManager;
        private readonly ILocaleServiceConfigurationService configurationService;
        private readonly ILocaleFileManager localeFileManager;

        public LocaleCacheService(
	        ICacheUpdateManager cacheUpdateManager,
            ILocaleServiceConfigurationService configurationService,
            ILocaleFileManager localeFileManager,
			ILocaleLogger localeLogger) : base (localeLogger)
        {
            this.cacheUpdateManager = Guard.Against.Null(cacheUpdateManager, nameof(cacheUpdateManager));
            this.configurationService = Guard.Against.Null(configurationService, nameof(configurationService));
            this.localeFileManager = Guard.Against.Null(localeFileManager, nameof(localeFileManager));
        }

        /// <summary>
        /// Picks a cache file in three stages: null if any file name lacks the language; an exact
        /// first-segment match on LocaleName (ordinal, case-sensitive); otherwise a first segment
        /// equal to LanguageName, ignoring case.
        /// </summary>
        private string GetAppropriateFilePathForLocale(ILocale locale)
        {
	        var files = localeFileManager.GetLocaleDirectoryFileNames();
	        if (!files.Any())
	        {
		        localeLogger.WriteInformation("No locale files were found in the cache");

		        return null;
	        }

	        // Example: files "en-GB.json" and "en.json" with LanguageName "en" both pass this
	        // case-sensitive filter.
	        var filesThatMatch = files.Where(f => Path.GetFileNameWithoutExtension(f).Contains(locale.LanguageName));

	        if (!filesThatMatch.Any())
	        {
		        return null;
	        }

	        // The first segment is everything before the first dot, so "en-GB.json" gives "en-GB";
	        // locale "en-GB" returns it here.
	        var perfectMatch = files.FirstOrDefault(f => Path.GetFileName(f).Split('.', StringSplitOptions.RemoveEmptyEntries)[0] == locale.LocaleName);
	        if (perfectMatch != null)
	        {
		        return perfectMatch;
	        }

	        // For locale "en-US", "en.json" is chosen; with only "en-GB.json" present, nothing
	        // matches here, so the warning names no file and null is returned.
	        var bestMatch = files.FirstOrDefault(f =>
		        Path.GetFileName(f).Split('.', StringSplitOptions.RemoveEmptyEntries)[0].Equals(locale.LanguageName, StringComparison.InvariantCultureIgnoreCase));

	        localeLogger.WriteWarning($"No direct match for locale: {locale.PreferredName()}, selecting: {bestMatch}");

	        return bestMatch;
        }

		/// <summary>
		/// With no configuration set, a freshly built default configuration supplies PersistData
		/// and LanguageOnly.
		/// </summary>
		private ILocaleServiceConfiguration GetConfiguration() => configurationService.Configuration ?? new LocaleServiceConfiguration();

		public async Task<ILocalisedTranslations> GetTranslationsFromCache(ILocale locale)
		{
			var localeFilePath = GetAppropriateFilePathForLocale(locale);

			if (localeFilePath == null)
			{
				localeLogger.WriteInformation("No locale files were found in the cache for locale: " + locale.PreferredName());

				return null;
			}

			// Only the read is wrapped: exceptions raised while listing or matching files reach
			// the caller.
			try
			{
				return localeFileManager.ReadTranslations(locale, localeFilePath);
			}
			catch (Exception exception)
			{
				localeLogger.WriteError(exception, $"An exception occurred reading cache file: {localeFilePath}");

				return null;
			}
		}

        public async Task<bool> WriteTranslationsToCache(ILocalisedTranslations localisedTranslations)
        {
	        var configuration = GetConfiguration();

            if (!configuration.PersistData)
	        {
		        localeLogger.WriteInformation("Caching is disabled");

		        return false;
	        }

	        // A LanguageOnly name such as "en" can later be found by the case-insensitive fallback
	        // in GetAppropriateFilePathForLocale.
	        var fileName = configuration.LanguageOnly ? localisedTranslations.Locale.LanguageName : localisedTranslations.Locale.PreferredName();
	        var writeOk = await localeFileManager.WriteTranslations(fileName, localisedTranslations);
	        if (writeOk)
	        {
		        // The cache is marked updated only after a successful write, so a failed write
		        // leaves the previous update state.
		        cacheUpdateManager.SetCacheUpdated();

		        return true;
	        }

	        return false;
        }
    }
}
