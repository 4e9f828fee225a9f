/*
 * Pairs a locale with its key-to-text table, the unit the translation service stores and replaces
 * per locale. Both are required at construction, but the setters accept any value.
 */
using System.Collections.Generic;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Models
{
    public class LocalisedTranslations : ILocalisedTranslations
    {
        public ILocale Locale { get; set; }
        public Dictionary<string, string> Translations { get; set; }

        public LocalisedTranslations(ILocale locale, Dictionary<string, string> translations)
        {
            this.Locale = Guard.Against.Null(locale, nameof(locale));
            this.Translations = Guard.Against.Null(translations, nameof(translations));
        }
    }
}
