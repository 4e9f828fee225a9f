/*
 * InitializeAsync receives the service configuration. LoadLocaleAsync loads one locale and reports
 * success, with forceUpdate false unless a caller passes it.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleService
    {
        Task InitializeAsync(ILocaleServiceConfiguration configuration);

        Task<bool> LoadLocaleAsync(ILocale locale, bool forceUpdate = false);
    }
}
