/*
 * Holds the current locale service configuration in a property that can be read and replaced.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleServiceConfigurationService
    {
        ILocaleServiceConfiguration Configuration { get; set; }
    }
}
