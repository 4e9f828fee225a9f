/*
 * Parses resource text according to the given file format. It returns the result as translations
 * for the given locale, so callers pass the format and the locale together with the text.
 */
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface IResourceParserManager
    {
        ILocalisedTranslations ParseResourceStringForFileType(string resourceString, ResourceFileType resourceFileType, ILocale locale);
    }
}
