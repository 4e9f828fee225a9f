/*
 * Read-only view of the blob settings: the container URI, the version folder prefix, and whether
 * to list the container before reading.
 */
using System;

namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface ILocaleBlobConfiguration
    {
        Uri BaseBlobUri { get; }
        Uri FullBlobUri { get; }
        string VersionPrefix { get; }
        bool QueryFileExistance { get; }
    }
}
