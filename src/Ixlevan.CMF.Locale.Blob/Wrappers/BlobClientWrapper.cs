/*
 * Adapts the Azure SDK BlobClient to IBlobClient so callers depend only on the interface. The
 * constructor rejects a null client with ArgumentNullException, and OpenReadAsync passes the
 * options and cancellation token straight to the SDK, returning its stream unchanged.
 */
using Ardalis.GuardClauses;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Blob.Wrappers
{
    internal class BlobClientWrapper : IBlobClient
    {
        private readonly BlobClient blobClient;

        public BlobClientWrapper(BlobClient blobClient)
        {
            this.blobClient = Guard.Against.Null(blobClient, nameof(blobClient));
        }

        public async Task<Stream> OpenReadAsync(
            BlobOpenReadOptions options,
            CancellationToken cancellationToken = default) => await blobClient.OpenReadAsync(options, cancellationToken);
    }
}
