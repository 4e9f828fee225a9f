/*
 * Turns a blob URI into an IBlobClient; BlobClientFactory builds a new one on each call.
 */
using System;

namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface IBlobClientFactory
    {
        IBlobClient CreateContainerClient(Uri sasUri);
    }
}
