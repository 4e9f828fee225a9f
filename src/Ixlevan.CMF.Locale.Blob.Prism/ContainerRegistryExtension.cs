/*
 * Wires locale services into a Prism container registry. Each RegisterBlobLocaleService overload
 * builds a blob-backed resource provider from the given configuration, registers it (with an
 * optional fallback) both in the container and with the static locale service, then registers the
 * shared core services. The provider and core services draw on process-wide singletons (the
 * logger, the configuration services and a lazily created service pair). So the blob configuration
 * stored while building a provider is the one later served through the registered
 * ILocaleBlobConfigurationService.
 */
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Internal;
using Ixlevan.CMF.Locale.Blob.Singleton;
using Ixlevan.CMF.Locale.IoC;
using Ixlevan.CMF.Locale.Logging;
using Ixlevan.CMF.Locale.Managers;
using Ixlevan.CMF.Locale.Parsers;
using Ixlevan.CMF.Locale.Singleton;
using JetBrains.Annotations;
using Prism.Ioc;

namespace Ixlevan.CMF.Locale.Blob.Prism
{
    /// <summary>
    /// The IContainerRegistry extension for registering locale services.
    /// </summary>
    public static class ContainerRegistryExtension
    {
        /// <summary>
        /// Helper method to configure Locale Service to use the BlobResourceProvider.
        /// </summary>
        /// <param name="containerRegistry">IContainerRegistry</param>
        /// <param name="blobConfiguration">ILocaleBlobConfiguration</param>
        public static void RegisterBlobLocaleService(this IContainerRegistry containerRegistry, [NotNull]ILocaleBlobConfiguration blobConfiguration)
        {
            // A null configuration is rejected inside BuildBlobResourceProvider, before anything
            // is registered.
            var provider = BuildBlobResourceProvider(blobConfiguration);
            containerRegistry.RegisterTranslationProviders(provider);
            containerRegistry.RegisterCoreServices();
        }

        /// <summary>
        /// Helper method to configure Locale Service to use the BlobResourceProvider.
        /// </summary>
        /// <param name="containerRegistry">IContainerRegistry</param>
        /// <param name="blobConfiguration">ILocaleBlobConfiguration</param>
        /// <param name="fallbackProvider">FallbackProvider</param>
        public static void RegisterBlobLocaleService(this IContainerRegistry containerRegistry, [NotNull]ILocaleBlobConfiguration blobConfiguration, [NotNull]ITranslationResourceProvider fallbackProvider)
        {
            // Guard.Against.Null throws ArgumentNullException on null and otherwise returns the
            // argument unchanged.
            fallbackProvider = Guard.Against.Null(fallbackProvider, nameof(fallbackProvider));

            var provider = BuildBlobResourceProvider(blobConfiguration);
            containerRegistry.RegisterTranslationProviders(provider, fallbackProvider);
            containerRegistry.RegisterCoreServices();
        }

        /// <summary>
        /// Register Provider against LocaleService.
        /// </summary>
        public static void RegisterTranslationProviders(this IContainerRegistry containerRegistry, [NotNull]ITranslationResourceProvider preferredProvider,
            ITranslationResourceProvider fallbackProvider = null)
        {
            // Registered as non-singleton, but the factory returns the captured instance, so every
            // resolve yields the same provider object.
            _ = containerRegistry.Register<ITranslationResourceProvider>(() => preferredProvider);

            // A null fallback selects the single-argument overload rather than passing null on.
            if (fallbackProvider == null)
            {
                IoC.LocaleService.RegisterLocaleService(preferredProvider);
            }
            else
            {
                IoC.LocaleService.RegisterLocaleService(preferredProvider, fallbackProvider);
            }

            // The locator is read once here, so the container keeps serving this instance.
            ITranslationResourceLocator locator = TranslationResourceLocator.Instance;
            containerRegistry.RegisterSingleton<ITranslationResourceLocator>(() => locator);
        }

        /// <summary>
        /// Register the Core (shared) Services. 
        /// </summary>
        public static void RegisterCoreServices(this IContainerRegistry containerRegistry)
        {
            // The Lazy is created on first access; Item2 backs both ITranslationService and
            // ITranslationResourceUpdater, so both interfaces resolve to one object.
            var services = LibraryServiceSingleton.LibraryLazy.Value;
            containerRegistry.RegisterSingleton<ITranslationService>(() => services.Item2);
            containerRegistry.RegisterSingleton<ITranslationResourceUpdater>(() => services.Item2);
            containerRegistry.RegisterSingleton<ILocaleService>(() => services.Item1);

            ILocaleServiceConfigurationService config = LibraryServiceSingleton.TranslationServiceConfigurationService;
            containerRegistry.RegisterSingleton<ILocaleServiceConfigurationService>(() => config);
            // Unlike the captured config above, this lambda reads the singleton property each time
            // it is resolved.
            containerRegistry.RegisterSingleton<ILocaleBlobConfigurationService>(() => BlobStorageSingleton.BlobConfigurationService);
        }

        /// <summary>
        /// Assembles a provider whose parser, logger and configuration dependencies are shared with
        /// the location manager.
        /// </summary>
        private static BlobResourceProvider BuildBlobResourceProvider([NotNull] ILocaleBlobConfiguration blobConfiguration)
        {
            blobConfiguration = Guard.Against.Null(blobConfiguration, nameof(blobConfiguration));

            var localeLogger = LocaleLogger.Instance;

            // setup the objects for the DI constructor:
            var resourceParserManager = new ResourceParserManager(localeLogger, new JsonResourceParser(localeLogger));
            var configurationService = LibraryServiceSingleton.TranslationServiceConfigurationService;

            var storageClientFactory = new BlobClientFactory();
            var configService = BlobStorageSingleton.BlobConfigurationService;
            // This writes to a shared singleton, so a later call replaces the configuration for
            // every earlier provider too.
            configService.Configuration = blobConfiguration;

            var locationManager = new BlobResourceLocationManager(storageClientFactory, configService, configurationService, localeLogger);

            // The same client factory and configuration services go to both the location manager
            // and the provider.
            return new BlobResourceProvider(storageClientFactory, locationManager, localeLogger, resourceParserManager, configService, configurationService);
        }
    }
}
