/*
 * Finds the blob that holds a locale's translations; BlobResourceProvider calls it when
 * QueryFileExistance is set.
 */
using Ixlevan.CMF.Locale.Abstractions;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface IBlobResourceLocationManager
    {
        Task<IBlobResourceDetails> LocateBlobResourceAsync(ILocale locale);
    }
}
