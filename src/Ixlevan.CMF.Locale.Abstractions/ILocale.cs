/*
 * Identifies a locale by two separate values, a language name and a locale name.
 */
namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocale
    {
        string LanguageName { get; }

        string LocaleName { get; }
    }
}
