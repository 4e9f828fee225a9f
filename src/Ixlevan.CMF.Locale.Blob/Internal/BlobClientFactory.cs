/*
 * Creates an IBlobClient for one blob URI by building an Azure BlobClient and wrapping it in
 * BlobClientWrapper.
 */
using Azure.Storage.Blobs;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Wrappers;
using System;

namespace Ixlevan.CMF.Locale.Blob.Internal
{
    internal class BlobClientFactory : IBlobClientFactory
    {
        public IBlobClient CreateContainerClient(Uri sasUri)
        {
            // BlobClient(Uri) authenticates only with what the URI itself carries, such as a SAS
            // query string.
            var client = new BlobClient(sasUri);
            return new BlobClientWrapper(client);
        }
    }
}
