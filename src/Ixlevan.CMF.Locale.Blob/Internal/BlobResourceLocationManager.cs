/*
 * Finds the blob for a locale by listing every blob in the container at BaseBlobUri and comparing
 * each name, case-insensitively, with VersionPrefix joined to the locale's resource name. Pages
 * are read one at a time, and the search stops at the first page that contains a match, returning
 * that blob's stored name. When no page matches, a result with Exists false is returned. The
 * public entry point wraps the search so that any exception is logged and also turned into Exists
 * false, which makes BlobResourceProvider treat the locale as having no resource instead of
 * failing.
 */
using Ardalis.GuardClauses;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Models;
using Ixlevan.CMF.Locale.Exceptions;
using Ixlevan.CMF.Locale.Extensions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Blob.Internal
{
    public class BlobResourceLocationManager : LocaleBase, IBlobResourceLocationManager
    {
        private readonly IBlobClientFactory blobClientFactory;
        private readonly ILocaleBlobConfigurationService blobConfigurationService;
        private readonly ILocaleServiceConfigurationService localeConfigurationService;
        /// <summary>
        /// Both configuration properties are read on every access and throw
        /// ServiceNotConfiguredException while their service holds null.
        /// </summary>
        private ILocaleBlobConfiguration blobConfiguration => blobConfigurationService.Configuration ?? throw new ServiceNotConfiguredException(BlobConstants.ServiceName);
        private ILocaleServiceConfiguration configuration => localeConfigurationService.Configuration ?? throw new ServiceNotConfiguredException(LocaleConstants.ServiceName);

        public BlobResourceLocationManager(
            IBlobClientFactory blobClientFactory,
            ILocaleBlobConfigurationService blobConfigurationService,
            ILocaleServiceConfigurationService localeConfigurationService,
            ILocaleLogger localeLogger) : base(localeLogger)
        {
            this.blobClientFactory = Guard.Against.Null(blobClientFactory, nameof(blobClientFactory));
            this.blobConfigurationService = Guard.Against.Null(blobConfigurationService, nameof(blobConfigurationService));
            this.localeConfigurationService = Guard.Against.Null(localeConfigurationService, nameof(localeConfigurationService));
        }



        private async Task<IBlobResourceDetails> PrivateLocateBlobResourceAsync(ILocale locale)
        {
            // The container client uses BaseBlobUri as the container address with no separate
            // credential, so listing depends on the URI granting list access.
            var blobContainerClient = new BlobContainerClient(blobConfiguration.BaseBlobUri);
            
            // The listing is flat and has no name prefix, so names arrive with their full virtual
            // path, for example "v2/fr.json", and every blob in the container may be read before a
            // miss is concluded.
            await foreach (var page in blobContainerClient.GetBlobsAsync().AsPages())
            {
                if(FindMatchingBlobResource(page.Values, locale, out var blobResourceDetails))
                {
                    if (blobResourceDetails != null)
                        return blobResourceDetails;
                }
            }

            // Reached when the listing ends with no match, including the case of an empty
            // container.
            return new BlobResourceDetails
            {
                Exists = false
            };
        }
        private bool FindMatchingBlobResource(IReadOnlyList<BlobItem> blobItems, ILocale locale, out IBlobResourceDetails blobResourceDetails)
        {
            blobResourceDetails = null;
            // The expected name is rebuilt for each page using the same rule as
            // BlobResourceProvider's non-listing branch, so both branches look for the same blob.
            var blobResourceName = string.Join("/", blobConfiguration.VersionPrefix, locale.GetResourceName(configuration));
            foreach (var blobItem in blobItems)
            {
                // The comparison ignores case, so "V2/FR.json" matches "v2/fr.json"; the first
                // match in listing order wins.
                if(blobItem.Name.Equals(blobResourceName, StringComparison.OrdinalIgnoreCase))
                {
                    blobResourceDetails = new BlobResourceDetails
                    {
                        Exists = true,
                        ResourceName = blobItem.Name
                    };

                    return true;
                }
            }

            return false;
        }
        private bool ResourceNameMatches(string blobResourceName, string resourceName)
        {
            string blobResourceComparer;
            if(configuration.LanguageOnly)
            {
                var languageOnly = resourceName;
                if (languageOnly.Contains("-"))
                    languageOnly = resourceName.Split('-')[0];
                blobResourceComparer = string.Join("/", blobConfiguration.VersionPrefix, languageOnly);
            }
            else
            {
                blobResourceComparer = string.Join("/", blobConfiguration.VersionPrefix, resourceName);
            }

            return blobResourceName.Equals(blobResourceComparer, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Never throws for failures inside the search: listing, configuration or name errors are
        /// logged and reported as Exists false.
        /// </summary>
        public async Task<IBlobResourceDetails> LocateBlobResourceAsync(ILocale locale)
        {
            try
            {
                return await PrivateLocateBlobResourceAsync(locale);
            }
            catch (Exception ex)
            {
                localeLogger.WriteError(ex, $"An exception occurred locating resource for locale: {locale.PreferredName()}");
                return new BlobResourceDetails
                {
                    Exists = false
                };
            }   
        }
    }
}
