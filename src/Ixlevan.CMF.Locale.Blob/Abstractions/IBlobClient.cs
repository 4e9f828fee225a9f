/*
 * Abstracts reading a single blob as a stream; BlobClientWrapper implements it by forwarding to
 * the Azure SDK's BlobClient.
 */
using Azure.Storage.Blobs.Models;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface IBlobClient
    {
        Task<Stream> OpenReadAsync(BlobOpenReadOptions blobReadOptions, CancellationToken cancellationToken = default);
    }
}
