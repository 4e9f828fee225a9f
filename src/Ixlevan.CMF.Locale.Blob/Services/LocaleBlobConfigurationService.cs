/*
 * Default holder for the blob configuration; Configuration starts null and must be assigned before
 * any blob lookup or read.
 */
using Ixlevan.CMF.Locale.Blob.Abstractions;

namespace Ixlevan.CMF.Locale.Blob.Services
{
    public class LocaleBlobConfigurationService : ILocaleBlobConfigurationService
    {
        public ILocaleBlobConfiguration Configuration { get; set; }
    }
}
