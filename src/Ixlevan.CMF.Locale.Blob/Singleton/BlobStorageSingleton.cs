/*
 * Exposes one process-wide LocaleBlobConfigurationService, created on first access. The default
 * Lazy mode lets only one thread run the factory, so concurrent first callers all receive the same
 * instance, and a configuration assigned through it is seen by every reader of this property.
 */
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Services;
using System;

namespace Ixlevan.CMF.Locale.Blob.Singleton
{
    internal static class BlobStorageSingleton
    {
        private static Lazy<ILocaleBlobConfigurationService> blobConfigurationService =
            new Lazy<ILocaleBlobConfigurationService>(() => new LocaleBlobConfigurationService());

        internal static ILocaleBlobConfigurationService BlobConfigurationService => blobConfigurationService.Value;
    }
}
