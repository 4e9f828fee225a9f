/*
 * Builds the library's object graph once, on first access to LibraryLazy, and hands out the locale
 * and translation service pair. The factory creates each collaborator, sharing single instances
 * where state must agree: one selected-locale service, one cache update manager and the lazily
 * created configuration service. Because the configuration service lives in its own lazy, the
 * translation resource locator can use it without re-entering this factory.
 */
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Logging;
using Ixlevan.CMF.Locale.Managers;
using Ixlevan.CMF.Locale.Services;
using Ixlevan.CMF.Locale.Wrappers;
using System;
using Xamarin.Essentials.Implementation;

namespace Ixlevan.CMF.Locale.Singleton
{
	/// <summary>
	/// File: LibraryServiceSingleton.cs
	/// Purpose: Singleton implementation of Locale and Translation services
	/// </summary>
	internal static class LibraryServiceSingleton
	{
		/// <summary>
		/// Instantiates Locale Service instance
		/// </summary>
		internal static LocaleServiceImplementation LocaleServiceImplementation => LibraryLazy.Value.Item1;

		/// <summary>
		/// Instantiates Translation Service instance
		/// </summary>
		internal static TranslationServiceImplementation TranslationServiceImplementation => LibraryLazy.Value.Item2;

		/// <summary>
		/// Instantiates configuration service instance
		/// </summary>
		internal static ILocaleServiceConfigurationService TranslationServiceConfigurationService =>
			TranslationServiceConfigurationServiceLazy.Value;

		/// <summary>
		/// Internal lazy instance of the singleton
		/// </summary>
		internal static Lazy<(LocaleServiceImplementation, TranslationServiceImplementation)> LibraryLazy =
			new Lazy<(LocaleServiceImplementation, TranslationServiceImplementation)>(SingletonFactory, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

		/// <summary>
		/// Internal singleton factory method, creates all required dependencies
		/// </summary>
		internal static (LocaleServiceImplementation, TranslationServiceImplementation) SingletonFactory()
		{
			var localeLogger = LocaleLogger.Instance;

			// This one instance is passed to both the translation service and the locale service,
			// so both see the same selection.
			var selectedLocaleService = new SelectedLocaleService();

			// This object is also passed to LocaleServiceImplementation as its
			// ITranslationResourceUpdater, so it receives UpdateTranslations and
			// RaiseLocaleChanged calls.
			var translationServiceImplementation =
				new TranslationServiceImplementation(TranslationServiceConfigurationService, localeLogger, selectedLocaleService);

			var dateTimeProvider = new DateTimeProvider();
			var preferencesImplementation = new PreferencesImplementation();

			// Shared by the cache service, the resource manager and the locale service, so
			// SetCacheUpdated after cache writes and ClearCacheUpdatedTime in LoadLocaleAsync act
			// on one state.
			var cacheUpdateManager =
				new CacheUpdateManager(dateTimeProvider, localeLogger, preferencesImplementation, TranslationServiceConfigurationService);

			var localeFileManager = new LocaleFileManager(
				TranslationServiceConfigurationService,
				new DirectoryProvider(),
				new FileProvider(),
				new FileSystemImplementation(),
				new NewtonsoftCacheSerializer(localeLogger),
				localeLogger);

			var localeCacheService = new LocaleCacheService(
				cacheUpdateManager, 
				TranslationServiceConfigurationService,
				localeFileManager,
				localeLogger);

			// TranslationResourceLocator.Instance is resolved once here; SetFallbackProvider must
			// run before the locator's first use to change the default locator's fallback.
			var translationResourceManager = new TranslationResourceManager(cacheUpdateManager, localeCacheService, localeLogger, TranslationResourceLocator.Instance);

			var localeService = new LocaleServiceImplementation(
				cacheUpdateManager, 
				localeLogger, 
				TranslationServiceConfigurationService, 
				selectedLocaleService, 
				translationResourceManager,
				translationServiceImplementation);

			// The item order is fixed: LocaleService takes the first item and TranslationService
			// takes the second.
			return (localeService, translationServiceImplementation);
		}

		/// <summary>
		/// Instantiates configuration service instance factory
		/// </summary>
		internal static Lazy<ILocaleServiceConfigurationService> TranslationServiceConfigurationServiceLazy =
			new Lazy<ILocaleServiceConfigurationService>(() => new Services.TranslationServiceConfigurationService(), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
	}
}
