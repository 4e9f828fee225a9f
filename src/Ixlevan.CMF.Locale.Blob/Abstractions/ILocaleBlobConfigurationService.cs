/*
 * Settable holder for the blob configuration; the provider and location manager throw
 * ServiceNotConfiguredException while it is null.
 */
namespace Ixlevan.CMF.Locale.Blob.Abstractions
{
    public interface ILocaleBlobConfigurationService
    {
        ILocaleBlobConfiguration Configuration { get; set; }
    }
}
