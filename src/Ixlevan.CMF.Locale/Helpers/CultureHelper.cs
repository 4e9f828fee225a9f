#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ixlevan.CMF.Locale.Helpers
{
    public static class CultureHelper
    {
        /// <summary>
        /// Gets the default string comparison.
        /// </summary>
        /// <value>
        /// The default comparison.
        /// </value>
        private static StringComparison DefaultComparison { get; } = StringComparison.OrdinalIgnoreCase;

        /// <summary>
        /// Gets the culture information.
        /// </summary>
        /// <param name="cultureCode">The culture code.</param>
        /// <returns></returns>
        public static IEnumerable<CultureInfo> GetCultureInfo(string cultureCode)
        {
            // Matches on the language part, so "en" gives every specific culture of that language,
            // such as "en-GB", and not "ben-IN" or "br-FR", whose names merely contain the letters.
            return CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                              .Where(c => c.TwoLetterISOLanguageName.Equals(cultureCode, DefaultComparison));
        }

        /// <summary>
        /// Gets the culture information.
        /// </summary>
        /// <param name="languageName">Name of the language.</param>
        /// <param name="localeName">Name of the locale.</param>
        /// <returns></returns>
        public static CultureInfo? GetCultureInfo(string languageName, string localeName)
        {
            var allCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
            // Only the part before the first '-' is kept, so "en-GB" becomes "en". An empty or
            // all-dash name leaves no entries, and the [0] index then throws.
            languageName = languageName.Split('-', StringSplitOptions.RemoveEmptyEntries)[0];
            // Only cultures whose language part is the language, so "ar" does not take "es-AR".
            var languageCultures = allCultures.Where(c => c.TwoLetterISOLanguageName.Equals(languageName, DefaultComparison));

            // Attempt to find an exact match
            var directMatch = languageCultures.FirstOrDefault(c => c.Name.Equals(localeName, DefaultComparison));

            if (directMatch != null)
            {
                return directMatch;
            }
            
            var localeCultures = languageCultures.Where(c => c.Name.Contains(localeName, DefaultComparison));

            // Only 1 match in those cultures containing the locale name
            if (localeCultures.Count() == 1)
            {
                return localeCultures.First();
            }
            
            // Return the first one whose language part and region (the last part) both match
            return localeCultures.FirstOrDefault(c => FindMatchingCulture(c, languageName, localeName));
        }

        private static bool FindMatchingCulture(CultureInfo cultureInfo, string languageName, string localeName)
        {
            var nameParts = cultureInfo.Name.Split('-', StringSplitOptions.RemoveEmptyEntries);

            // Names with fewer than two dash-separated parts never match.
            if (nameParts.ElementAtOrDefault(0) == null || nameParts.ElementAtOrDefault(1) == null)
            {
                return false;
            }
            
            if (nameParts[0].Equals(languageName, DefaultComparison) && nameParts[^1].Equals(localeName, DefaultComparison))
            {
                return true;
            }

            return false;
        }
    }
}
