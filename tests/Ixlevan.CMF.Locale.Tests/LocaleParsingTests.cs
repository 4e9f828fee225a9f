/*
 * Tests AppLocale parsing and the locale extension methods. It covers locales built from codes and
 * cultures, preferred and resource file names, and the choice of a default locale from a list.
 */
using System;
using System.Globalization;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;
using Xunit;

namespace Ixlevan.CMF.Locale.Tests
{
    public class LocaleParsingTests
    {
        [Fact]
        public void LocalesParseFromCodesAndCultures()
        {
            // A bare language code parses to a locale whose name starts with "fr-", so the parser
            // supplies a region.
            Assert.True(AppLocale.TryParseLocale("fr", out var french));
            Assert.Equal("fr", french.LanguageName);
            Assert.StartsWith("fr-", french.LocaleName);
            // An unknown code returns false and leaves the out value null.
            Assert.False(AppLocale.TryParseLocale("qqq", out var none));
            Assert.Null(none);

            Assert.True(AppLocale.TryParseLocale("en", "GB", out var british));
            Assert.Equal("en-GB", british.LocaleName);
            // The second argument may be a region such as "GB" or a full culture name such as
            // "fr-CA".
            Assert.True(AppLocale.TryParseLocale("fr", "fr-CA", out var canadian));
            Assert.Equal("fr-CA", canadian.LocaleName);
            Assert.False(AppLocale.TryParseLocale("en", "QQ", out _));
            Assert.False(AppLocale.TryParseLocale("ar", "ES", out _));
            Assert.True(AppLocale.TryParseLocale("sr", "RS", out var serbian));
            Assert.EndsWith("-RS", serbian.LocaleName);

            Assert.Equal("de-DE", AppLocale.FromCultureInfo(new CultureInfo("de-DE")).LocaleName);
            Assert.Throws<ArgumentNullException>(() => AppLocale.FromCultureInfo(null));
        }

        [Fact]
        public void LocaleNamesAndResourceNames()
        {
            // A null locale gives the text "null" instead of throwing.
            Assert.Equal("null", ((ILocale)null).PreferredName());
            Assert.Equal("en-GB", AppLocale.enGB.PreferredName());
            Assert.Equal("en", AppLocale.FromCultureInfo(new CultureInfo("en")).PreferredName());

            // The resource name is the locale name plus ".json", or only the language with
            // LanguageOnly. The invariant culture gives "iv.json".
            Assert.Equal("en-GB.json", AppLocale.enGB.GetResourceName(new LocaleServiceConfiguration()));
            Assert.Equal("en.json", AppLocale.enGB.GetResourceName(new LocaleServiceConfiguration { LanguageOnly = true }));
            Assert.Equal("iv.json", AppLocale.FromCultureInfo(CultureInfo.InvariantCulture).GetResourceName(new LocaleServiceConfiguration()));
        }

        [Fact]
        public void TheDefaultLocaleIsTheUICultureThenThePreferredThenTheFirst()
        {
            // it-IT is put in the list with no name, so the default selection has to cope with a
            // nameless entry.
            var unnamed = (AppLocale)AppLocale.itIT;
            unnamed.LocaleName = null;
            var locales = new[] { AppLocale.esES, unnamed, AppLocale.frFR, AppLocale.enGB };
            var culture = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                Assert.Equal("fr-FR", locales.SelectDefaultLocale().LocaleName);
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                // de-DE is not in the list and no preference is given, yet en-GB is chosen even
                // though es-ES comes first.
                Assert.Equal("en-GB", locales.SelectDefaultLocale().LocaleName);
                // it-IT appears only without a name, so the preference finds nothing and the first
                // locale, es-ES, is taken.
                Assert.Equal("es-ES", locales.SelectDefaultLocale("it-IT").LocaleName);
                // An empty list gives null.
                Assert.Null(Array.Empty<ILocale>().SelectDefaultLocale());
            }
            finally
            {
                // Restores the UI culture so later tests see the one they started with.
                CultureInfo.CurrentUICulture = culture;
            }
        }
    }
}
