using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Logging;
using Ixlevan.CMF.Locale.Managers;
using Ixlevan.CMF.Locale.Parsers;
using Ixlevan.CMF.Locale.Services;
using Ixlevan.CMF.Locale.Singleton;
using System;
using System.ComponentModel;
using Ixlevan.CMF.Locale.Wrappers;

namespace Ixlevan.CMF.Locale
{
    public class TranslationResourceLocator
    {
        /// <summary>
        /// Created on first read of Instance, so SetFallbackProvider only has an effect if it is
        /// called before that first read.
        /// </summary>
        private static readonly Lazy<ITranslationResourceLocator> LocatorServiceFactory =
			new Lazy<ITranslationResourceLocator>(CreateTranslationResourceLocator, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

        private static ITranslationResourceLocator customService;
		private static ITranslationResourceProvider customFallbackProvider;

        /// <summary>
        /// Create an instance of the Locator service with required dependencies
        /// </summary>
        private static ITranslationResourceLocator CreateTranslationResourceLocator()
        {
            var localeLogger = LocaleLogger.Instance;

            // A custom fallback provider skips building the embedded resource chain entirely.
            if (!(customFallbackProvider is null))
            {
                return new TranslationResourceLocatorImplementation(localeLogger, customFallbackProvider);
            }

            var assemblyProvider = new AssemblyProvider();
            var assemblyManager = new AssemblyManager(localeLogger, assemblyProvider);
            var jsonResourceParser = new JsonResourceParser(localeLogger);
            var resourceParserManager = new ResourceParserManager(localeLogger, jsonResourceParser);
			// Reads configuration through the shared configuration service, so the provider sees
			// whatever InitializeAsync stores later, not a copy taken now.
			var embeddedResourceProvider = new EmbeddedResourceProvider(
                localeLogger, 
			    resourceParserManager, 
                LibraryServiceSingleton.TranslationServiceConfigurationService,
                assemblyManager);

			return new TranslationResourceLocatorImplementation(localeLogger, embeddedResourceProvider);
        }

        /// <summary>
        /// A singleton instance of ITranslationResourceLocator 
        /// </summary>
        public static ITranslationResourceLocator Instance =>
            customService is null ? LocatorServiceFactory.Value : customService;

        /// <summary>
        /// Allows you to override the default singleton implementation of ITranslationResourceLocator. 
        /// </summary>
        /// <param name="instance">Your custom implementation of ITranslationResourceLocator</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetInstance(ITranslationResourceLocator instance) => customService = instance;

		/// <summary>
		/// Overrides the default fallback resource provider used if no provider was configured during init
		/// </summary>
        public static void SetFallbackProvider(ITranslationResourceProvider fallbackProvider) => 
			customFallbackProvider = fallbackProvider;

		/// <summary>
		/// Overrides the preferred resource provider
		/// </summary>
        public static void SetPreferredProvider(ITranslationResourceProvider preferredProvider) => 
			((ISetTranslationProvider)Instance).SetPreferredResourceProvider(preferredProvider);
    }
}
