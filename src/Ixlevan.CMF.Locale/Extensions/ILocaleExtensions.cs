/*
 * Extension helpers that turn an ILocale into a display name or a resource file name, and that
 * choose a default locale from a list. GetResourceName builds on PreferredName and adds the
 * configured file extension type, lowercased.
 */
#nullable enable

using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Extensions
{
    public static class ILocaleExtensions
    {
        public static string? PreferredName(this ILocale? locale)
        {
            if (locale == null || (string.IsNullOrEmpty(locale.LanguageName) &&
                                   string.IsNullOrEmpty(locale.LocaleName)))
            {
                // A null locale, or one with neither name set, yields the literal text "null"
                // rather than a null reference.
                return "null";
            }

            // This uses ordinal, case-sensitive equality, so "en" and "EN" fall through and
            // LocaleName is returned, unless LocaleName is empty.
            if (locale.LanguageName == locale.LocaleName || string.IsNullOrEmpty(locale.LocaleName))
            {
                return locale.LanguageName;
            }

            return locale.LocaleName;
        }
        
        /// <summary>
        /// Chooses in three passes: first a locale whose LocaleName matches the current UI culture
        /// name ignoring case, then one matching preferredLocaleName, then the first in the list.
        /// An empty list gives null.
        /// </summary>
        public static ILocale? SelectDefaultLocale(this IEnumerable<ILocale> locales, string preferredLocaleName = "en-GB")
        {
            var currentCultureName = CultureInfo.CurrentUICulture.Name;
            var currentLocale = locales.FirstOrDefault(l =>
                string.Equals(l.LocaleName, currentCultureName, StringComparison.OrdinalIgnoreCase));

            if (currentLocale != null)
            {
                return currentLocale;
            }

            var preferredLocale = locales.FirstOrDefault(l => string.Equals(l.LocaleName, preferredLocaleName, StringComparison.OrdinalIgnoreCase));

            if (preferredLocale != null)
            {
                return preferredLocale;
            }

            return locales.FirstOrDefault();
        }

        /// <summary>
        /// Joins the preferred name and the lowercased extension type name with a dot, so "en-GB"
        /// with a type named JSON gives "en-GB.json". With LanguageOnly set, LanguageName is used
        /// instead, so "en" gives "en.json".
        /// </summary>
        public static string GetResourceName(this ILocale locale, ILocaleServiceConfiguration configuration)
        {
            if (!configuration.LanguageOnly)
            {
                return string.Join(".", locale.PreferredName(), configuration.FileExtensionType.ToLowerString());
            }
            
            return string.Join(".", locale.LanguageName, configuration.FileExtensionType.ToLowerString());
        }
    }
}
