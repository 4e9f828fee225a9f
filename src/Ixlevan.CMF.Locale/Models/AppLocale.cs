using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Helpers;
using Ixlevan.CMF.Locale.Logging;
using System;
using System.Globalization;
using System.Linq;

namespace Ixlevan.CMF.Locale.Models
{
    /// <summary>
    /// LocaleName is the key translation tables are matched on, case-insensitively.
    /// </summary>
    public class AppLocale : ILocale
    {
        public string LanguageName { get; set; }
        public string LocaleName { get; set; }

        private AppLocale(string language, string locale)
        {
            LanguageName = language;
            LocaleName = locale;
        }

        /// <summary>
        /// Attempt to create an ILocale using NetStandard CultureInfo for supplied language code (first two letters only) e.g. "fr-FR" -> "fr"
        /// </summary>
        /// <param name="language">First two characters of the language code</param>
        /// <param name="locale">The result of operation</param>
        /// <seealso cref="FromCultureInfo"/>
        /// <seealso cref="TryParseLocale(string, string, out ILocale)"/>
        public static bool TryParseLocale(string language, out ILocale locale)
        {
            locale = null;
            // Multiple matches possible (e.g. "en" -> "en-GB" | "en-US").
            var cultures = CultureHelper.GetCultureInfo(language);
            // No matching culture leaves locale null and returns false.
            if(!cultures.Any())
            {
                return false;
            }

            if(cultures.Count() > 1)
            {
                LocaleLogger.Instance.WriteWarning($"Multiple cultures found for language code: {language}");
            }

            // With several matches the first is taken, so the result depends on the order
            // CultureHelper returns.
            var culture = cultures.First();

            locale = FromCultureInfo(culture);
            return true;
        }

        /// <summary>
        /// Attempt to create an ILocale using NetStandard CultureInfo for supplied language code and culture code.
        /// </summary>
        /// <param name="language">First two characters of the language code</param>
        /// <param name="cultureCode">Nation code, the second part of the standard language code e.g. "en-GB" -> "GB". </param>
        /// <param name="locale">The result of the operation</param> 
        /// <seealso cref="FromCultureInfo"/>
        public static bool TryParseLocale(string language, string cultureCode, out ILocale locale)
        {
            locale = null;
            var culture = CultureHelper.GetCultureInfo(language, cultureCode);
            // An unknown language/culture pair returns false with locale null.
            if (culture == null)
            {
                return false;
            }
            locale = FromCultureInfo(culture);
            return true;
        }

        public static ILocale FromCultureInfo(CultureInfo cultureInfo)
        {
            cultureInfo = Guard.Against.Null(cultureInfo, nameof(cultureInfo));

            // e.g. "fr-FR" gives LanguageName "fr" and LocaleName "fr-FR"; a null cultureInfo
            // throws ArgumentNullException.
            return new AppLocale(cultureInfo.TwoLetterISOLanguageName, cultureInfo.Name);
        }

        /// <summary>
        /// Each access builds a new instance, so compare LocaleName rather than references.
        /// </summary>
        public static ILocale enGB => new AppLocale("en", "en-GB");
        public static ILocale enUS => new AppLocale("en", "en-US");
        public static ILocale esES => new AppLocale("es", "es-ES");
        public static ILocale frFR => new AppLocale("fr", "fr-FR");
        public static ILocale itIT => new AppLocale("it", "it-IT");
    }
}
