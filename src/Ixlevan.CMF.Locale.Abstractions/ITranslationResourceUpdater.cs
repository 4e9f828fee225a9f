/*
 * Pushes in new translations and raises a locale-change notification that carries both the old and
 * the new locale.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ITranslationResourceUpdater
    {
        void UpdateTranslations(ILocalisedTranslations translations);
        void RaiseLocaleChanged(ILocale oldValue, ILocale newValue);
    }
}
