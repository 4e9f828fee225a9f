/*
 * Holds the currently selected locale in a property that can be read and replaced.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ISelectedLocaleService
    {
        ILocale SelectedLocale { get; set; }
    }
}
