/*
 * Drives locale loading and switching. It fetches translations through the translation resource
 * manager, records the chosen locale in the shared selected-locale service, and pushes the
 * translations and change notifications to the resource updater. Initialization must run first,
 * because it publishes the configuration that the other services read. When startup data comes
 * from a cold cache or the fallback, a background load from the preferred source follows and
 * replaces that data only if the locale is still selected.
 */
using System;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Exceptions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: LocaleServiceImplementation.cs
	/// Purpose: Implementation of Locale Service
	/// </summary>
	public class LocaleServiceImplementation : LocaleBase, ILocaleService
	{
        private readonly ICacheUpdateManager cacheUpdateManager;
        private readonly ILocaleServiceConfigurationService localeServiceConfigurationService;
        private readonly ISelectedLocaleService selectedLocaleService;
        private readonly ITranslationResourceManager translationResourceManager;
        private readonly ITranslationResourceUpdater translationResourceUpdater;

        /// <summary>
        /// Set by InitializeAsync, which also copies it into the shared configuration service.
        /// </summary>
        private ILocaleServiceConfiguration configuration;

        public LocaleServiceImplementation(
	        ICacheUpdateManager cacheUpdateManager,
            ILocaleLogger localeLogger,
            ILocaleServiceConfigurationService localeServiceConfigurationService,
            ISelectedLocaleService selectedLocaleService,
            ITranslationResourceManager translationResourceManager,
            ITranslationResourceUpdater translationResourceUpdater) : base(localeLogger)

        {
            this.cacheUpdateManager = Guard.Against.Null(cacheUpdateManager, nameof(cacheUpdateManager));
            this.selectedLocaleService = Guard.Against.Null(selectedLocaleService, nameof(selectedLocaleService));
            this.localeServiceConfigurationService = Guard.Against.Null(localeServiceConfigurationService, nameof(localeServiceConfigurationService));
            this.translationResourceManager = Guard.Against.Null(translationResourceManager, nameof(translationResourceManager));
            this.translationResourceUpdater = Guard.Against.Null(translationResourceUpdater, nameof(translationResourceUpdater));
			
			// Just in case initialize has not been called
            configuration = new LocaleServiceConfiguration();
        }

		/// <summary>
		/// Does nothing when the preferred source returns nothing, or when another locale was
		/// selected meanwhile, so the translations already shown stay in place.
		/// </summary>
		private async Task LoadPreferredTranslations(ILocale locale)
		{
			var localisedTranslations = await translationResourceManager.GetTranslationsForLocale(locale);

			var selectedLocale = selectedLocaleService.SelectedLocale;

			// ILocale is an interface, so these operators compare references; a locale switched in
			// the meantime, even to an equal-looking object, discards the result.
			if (localisedTranslations is null || selectedLocale != locale)
			{
				return;
			}
			
			translationResourceUpdater.UpdateTranslations(localisedTranslations);

			// Both arguments are the same object, since the check above passed.
			translationResourceUpdater.RaiseLocaleChanged(selectedLocale, locale);
		}

		public async Task InitializeAsync(ILocaleServiceConfiguration configuration)
        {
	        this.configuration = Guard.Against.Null(configuration, nameof(configuration));
            localeServiceConfigurationService.Configuration = this.configuration;
	        // A locale already selected, for example by an earlier LoadLocaleAsync, takes priority
	        // over the configured default.
	        var currentLocale = selectedLocaleService.SelectedLocale ?? this.configuration.DefaultLocale;

	        var (translationsSource, localisedTranslations) = await translationResourceManager.GetCachedOrFallbackTranslationsForLocale(currentLocale);

	        if (localisedTranslations is null)
	        {
		        // Startup fails hard here, unlike LoadLocaleAsync, which reports failure as false.
		        throw new CannotLoadLocaleException(currentLocale);
	        }

	        // The selection changes only after translations exist, so a thrown exception leaves
	        // the previous selection untouched.
	        selectedLocaleService.SelectedLocale = currentLocale;
			translationResourceUpdater.UpdateTranslations(localisedTranslations);
			localeLogger.WriteInformation($"Loaded local translations from source: {translationsSource}");

            if (translationsSource == TranslationSource.ColdCache || translationsSource == TranslationSource.Fallback)
            {
	            localeLogger.WriteInformation("Loading translations from preferred provider (fire & forget)");
	            // Not awaited: InitializeAsync returns once local translations are applied, and
	            // LoadPreferredTranslations may finish afterwards or be discarded by its locale
	            // check.
	            System.Threading.Tasks.Task.Run(() => LoadPreferredTranslations(currentLocale)).Forget();
            }
		}

		public async Task<bool> LoadLocaleAsync(ILocale locale, bool forceUpdate = false)
        {
	        try
	        {
				var oldLocale = selectedLocaleService.SelectedLocale;

				var newLocale = locale;

				// Parsed as forceUpdate || (oldLocale != null && oldLocale != newLocale): the
				// first load with no selection and no force keeps the cache update time, while any
				// switch clears it on the instance shared with the translation resource manager.
				if (forceUpdate || oldLocale != null && oldLocale != newLocale)
				{
					cacheUpdateManager.ClearCacheUpdatedTime();
				}

				var localisedTranslations = await translationResourceManager.GetTranslationsForLocale(newLocale);

				// A null result leaves the selected locale and current translations as they were.
				if (localisedTranslations is null)
				{
					return false;
				}

				selectedLocaleService.SelectedLocale = locale;
				translationResourceUpdater.UpdateTranslations(localisedTranslations);
				// Listeners receive the previous locale, which is null on a first load.
				translationResourceUpdater.RaiseLocaleChanged(oldLocale, newLocale);

				return true;
	        }
	        catch (Exception exception)
	        {
		        localeLogger.WriteError(exception, $"An exception occurred loading locale: {locale.LocaleName}");

		        return false;
	        }
        }
	}
}
