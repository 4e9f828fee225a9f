/*
 * Asynchronously supplies the translations for one locale.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ITranslationResourceProvider
    {
        Task<ILocalisedTranslations> GetTranslationsForLocale(ILocale locale);
    }
}
