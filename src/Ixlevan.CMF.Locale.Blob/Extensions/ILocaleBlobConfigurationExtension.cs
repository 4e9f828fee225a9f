/*
 * Builds the full URI of one translation blob by appending a resource name to the configured
 * container URI. On success the URI is returned; when the append fails, the base URI and resource
 * name are written as warnings to the shared static logger and an InvalidOperationException is
 * thrown, so callers never receive a null URI.
 */
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Logging;
using System;

namespace Ixlevan.CMF.Locale.Blob.Extensions
{
    public static class ILocaleBlobConfigurationExtension
    {
        public static Uri GetTranslationResourceUri(this ILocaleBlobConfiguration blobConfiguration, string resourceName)
        {
            // A null configuration throws ArgumentNullException here before any URI work begins.
            blobConfiguration = Guard.Against.Null(blobConfiguration, nameof(blobConfiguration));
            // The append uses BaseBlobUri, not FullBlobUri, so the resource name must already
            // contain the version prefix, as the names produced by BlobResourceProvider do.
            if (blobConfiguration.BaseBlobUri.TryAppend(out var resourceUri, resourceName))
                return resourceUri;

            // Uses the static LocaleLogger instance because an extension method has no injected
            // logger.
            ILocaleLogger logger = LocaleLogger.Instance;
            logger.WriteWarning($"Unable to create valid uri for components:");
            logger.WriteWarning($"Base Uri: {blobConfiguration.BaseBlobUri}");
            logger.WriteWarning($"Resource Name: {resourceName}");

            throw new InvalidOperationException($"Could not create valid blob uri for resource: {resourceName}");
        }
    }
}
