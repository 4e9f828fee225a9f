/*
 * Pairs a locale with its translations, held as a dictionary from string keys to string values.
 */
using System.Collections.Generic;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocalisedTranslations
    {
        ILocale Locale { get; }

        Dictionary<string, string> Translations { get; }
    }
}
