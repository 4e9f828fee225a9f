/*
 * Supplies translation text from Azure Blob Storage to the shared resource-provider pipeline. The
 * base class asks GetTranslationResourceName for a blob name, then passes that name to
 * GetTranslationResourceStringAsync to fetch the text. With QueryFileExistance set, the name comes
 * from listing the container through IBlobResourceLocationManager, and a missing blob yields null;
 * otherwise the name is built directly as VersionPrefix joined with the locale's resource name.
 * Reading appends the name to BaseBlobUri, opens that single blob read-only and returns its whole
 * content as a string.
 */
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Extensions;
using Ixlevan.CMF.Locale.Exceptions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Providers;
using System.IO;
using System.Threading.Tasks;
using Azure.Storage.Blobs.Models;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale.Blob
{
    public class BlobResourceProvider : ResourceProviderBase, ITranslationResourceProvider
    {
        /// <summary>
        /// One shared options instance is enough because every read is a plain read-only open with
        /// no per-call settings.
        /// </summary>
        private static readonly BlobOpenReadOptions blobOptions = new BlobOpenReadOptions(allowModifications: false);
        private readonly IBlobClientFactory blobClientFactory;
        private readonly IBlobResourceLocationManager blobResourceLocationManager;
        private readonly ILocaleBlobConfigurationService blobConfigurationService;
        /// <summary>
        /// Looked up on every access rather than cached, so a configuration assigned to the service
        /// after construction still takes effect; while it is null, any read throws
        /// ServiceNotConfiguredException.
        /// </summary>
        private ILocaleBlobConfiguration blobConfiguration => blobConfigurationService.Configuration ?? throw new ServiceNotConfiguredException(BlobConstants.ServiceName);



        public BlobResourceProvider(
            IBlobClientFactory blobClientFactory,
            IBlobResourceLocationManager blobResourceLocationManager,
            ILocaleLogger localeLogger, 
            IResourceParserManager resourceParserManager,
            ILocaleBlobConfigurationService blobConfigurationService, 
            ILocaleServiceConfigurationService configurationService)
            : base(localeLogger, resourceParserManager, configurationService)
        {
            this.blobClientFactory = Guard.Against.Null(blobClientFactory, nameof(blobClientFactory));
            this.blobConfigurationService = Guard.Against.Null(blobConfigurationService, nameof(blobConfigurationService));
            this.blobResourceLocationManager = Guard.Against.Null(blobResourceLocationManager, nameof(blobResourceLocationManager));
            // Falls back to JSON when the configuration service, its Configuration or its
            // FileExtensionType is null.
            resourceFileType = configurationService?.Configuration?.FileExtensionType ?? ResourceFileType.JSON;
        }



        /// <summary>
        /// A null result means no blob was found; this happens only in the listing branch, which
        /// returns null when the locator returns null or reports Exists false.
        /// </summary>
        protected override async Task<string> GetTranslationResourceName(ILocale locale)
        {  
            if (blobConfiguration.QueryFileExistance)
            {
                IBlobResourceDetails resource = await blobResourceLocationManager.LocateBlobResourceAsync(locale);

                if (resource == null || resource.Exists == false)
                    return null;

                // Returns the name exactly as stored in the container, which can differ in case
                // from the computed name because the locator compares case-insensitively.
                return resource.ResourceName;
            }
            else
                return string.Join("/", blobConfiguration.VersionPrefix, locale.GetResourceName(configuration));
        }
        protected override async Task<string> GetTranslationResourceStringAsync(string resourceName)
        {
            // Throws InvalidOperationException if the resource name cannot be appended to
            // BaseBlobUri.
            var blobSource = blobConfiguration.GetTranslationResourceUri(resourceName);
            // A new client is created for each read and addresses one blob, relying only on any
            // credentials carried in the URI.
            var client = blobClientFactory.CreateContainerClient(blobSource);
            using (Stream blobStream = await client.OpenReadAsync(blobOptions))
            {
                // The reader decodes the whole blob into one string, so memory use grows with the
                // size of the blob; both using blocks release the stream even when reading throws.
                using (StreamReader streamReader = new StreamReader(blobStream))
                    return await streamReader.ReadToEndAsync();
            }
        }
    }
}
