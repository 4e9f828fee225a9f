/*
 * Holds the blob settings and builds them through three static Build overloads around private
 * constructors. With only a URI, FullBlobUri equals BaseBlobUri and VersionPrefix stays null. With
 * a version prefix, the prefix must be non-empty and FullBlobUri is BaseBlobUri with the prefix
 * appended, failing with InvalidOperationException if that append fails. The third overload also
 * sets QueryFileExistance, which otherwise stays false.
 */
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Extensions;
using System;
using Ixlevan.CMF.Locale.Blob.Abstractions;

namespace Ixlevan.CMF.Locale.Blob.Models
{
    public class LocaleBlobConfiguration : ILocaleBlobConfiguration
    {
        public Uri BaseBlobUri { get; set; }
        public Uri FullBlobUri { get; set; }
        /// <summary>
        /// Get-only, so it can be set only by the constructor.
        /// </summary>
        public string VersionPrefix { get; }
        public bool QueryFileExistance { get; set; }

        private LocaleBlobConfiguration(Uri blobUri)
        {
            BaseBlobUri = Guard.Against.Null(blobUri, nameof(blobUri));
            FullBlobUri = BaseBlobUri;
        }

        private LocaleBlobConfiguration(Uri blobUri, string versionPrefix)
        {
            BaseBlobUri = Guard.Against.Null(blobUri, nameof(blobUri));
            // A null prefix throws ArgumentNullException and an empty one throws
            // ArgumentException.
            VersionPrefix = Guard.Against.NullOrEmpty(versionPrefix, nameof(versionPrefix));

            if (BaseBlobUri.TryAppend(out var fullUri, VersionPrefix) == false)
                throw new InvalidOperationException($"Unable to create a valid uri from verison prefix: {versionPrefix}");

            BaseBlobUri = blobUri;
            FullBlobUri = fullUri;
        }

        public static ILocaleBlobConfiguration Build(Uri blobUri) => new LocaleBlobConfiguration(blobUri);
        public static ILocaleBlobConfiguration Build(Uri blobUri, string versionPrefix) => new LocaleBlobConfiguration(blobUri, versionPrefix);
        /// <summary>
        /// The object initializer runs after the constructor, so QueryFileExistance is set only
        /// once the URI and prefix have passed their checks.
        /// </summary>
        public static ILocaleBlobConfiguration Build(Uri blobUri, string versionPrefix, bool queryFileExistance) => new LocaleBlobConfiguration(blobUri, versionPrefix)
        {
            QueryFileExistance = queryFileExistance
        };
    }
}
