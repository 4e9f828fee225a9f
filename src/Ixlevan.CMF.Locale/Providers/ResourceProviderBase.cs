/*
 * Template for translation providers: GetTranslationsForLocale asks the subclass for a resource
 * name, then for that resource's text, and hands the text to the parser manager along with the
 * file type captured at construction. Subclasses supply only the two abstract lookups, while
 * logging, error handling and parsing stay here. Every failure path, whether an empty name,
 * missing text or any exception, ends in a logged message and a null result instead of a thrown
 * exception.
 */
using System;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Exceptions;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Extensions;

namespace Ixlevan.CMF.Locale.Providers
{
	/// <summary>
	/// File: ResourceProviderBase.cs
	/// Purpose: Base class for resource providers
	/// </summary>
	public abstract class ResourceProviderBase : LocaleBase, ITranslationResourceProvider
    {
		private readonly IResourceParserManager resourceParserManager;
		private readonly ILocaleServiceConfigurationService configurationService;

		/// <summary>
		/// Read afresh on every access and throws ServiceNotConfiguredException while no
		/// configuration is set; inside GetTranslationsForLocale that throw is caught and turned
		/// into null.
		/// </summary>
		protected ILocaleServiceConfiguration configuration =>
            configurationService.Configuration ??
            throw new ServiceNotConfiguredException(LocaleConstants.ServiceName);

		protected ResourceFileType resourceFileType { get; set; }

		public ResourceProviderBase(
            ILocaleLogger localeLogger,
            IResourceParserManager resourceParserManager,
            ILocaleServiceConfigurationService configurationService) : base(localeLogger)
        {
            this.resourceParserManager = Guard.Against.Null(resourceParserManager, nameof(resourceParserManager));
            this.configurationService = Guard.Against.Null(configurationService, nameof(configurationService));

            // Captured once, so a configuration assigned or changed later does not alter the
            // parser type; with no configuration yet, GetValueOrDefault yields the enum's default
            // value.
            resourceFileType = (configurationService?.Configuration?.FileExtensionType).GetValueOrDefault();
        }


        public async Task<ILocalisedTranslations> GetTranslationsForLocale(ILocale locale)
        {
            try
            {
                var resourceName = await GetTranslationResourceName(locale);

                // A null or empty name stops the flow before any resource text is loaded.
                if (string.IsNullOrEmpty(resourceName))
                {
                    localeLogger.WriteWarning($"Unable to get resource name for locale:{locale.PreferredName()} with expected name: {locale.GetResourceName(configuration)}");

                    return null;
                }

                var translationFileResult = await GetTranslationResourceStringAsync(resourceName);

                if (translationFileResult == null)
                {
                    localeLogger.WriteWarning($"Unable to get resource string for locale: {locale.PreferredName()}");
    
                    return null;
                }

                // The parser choice depends on resourceFileType, and the locale is passed through
                // so the parsed result can carry it.
                return resourceParserManager.ParseResourceStringForFileType(translationFileResult, resourceFileType, locale);
            }
            catch (Exception exception)
            {
                // Exceptions from either subclass lookup, the parser or the configuration getter
                // all end here, so callers only ever see null.
                localeLogger.WriteError(exception, $"An error occurred getting tranlsations for locale: {locale.PreferredName()}");

                return null;
            }
        }

        /// <summary>
        /// Returning null or an empty string signals that no resource exists for the locale.
        /// </summary>
        protected abstract Task<string> GetTranslationResourceName(ILocale locale);

        /// <summary>
        /// Returning null signals that the resource text could not be loaded.
        /// </summary>
        protected abstract Task<string> GetTranslationResourceStringAsync(string resourceName);
    }
}
