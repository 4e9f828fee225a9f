/*
 * Tests the locale and translation services through AppStart, with each test calling
 * AppStart.NewAppData for the folder it starts in. Each test initialises the locale service with a
 * configuration that names a resource assembly, then reads texts back through the translation
 * service. AppStart.NextLocaleChange is taken before the call whose LocaleChanged event the test
 * awaits, so the event cannot fire unseen. A provider registered with a held task lets a test
 * compare what is served before and after a background refresh. Two starts that share an app-data
 * folder let the second one read what the first one cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Exceptions;
using Ixlevan.CMF.Locale.Models;
using Xunit;

namespace Ixlevan.CMF.Locale.Tests
{
    public class LocaleServiceTests
    {
        /// <summary>
        /// The provider's one key, Welcome, has a text unlike the embedded "Welcome", so an
        /// assertion shows which source a translation came from.
        /// </summary>
        private static readonly Dictionary<string, string> PreferredTable = new Dictionary<string, string> { ["Welcome"] = "Welcome from the provider" };

        [Fact]
        public async Task StartLoadsTheEmbeddedTextsAndTranslates()
        {
            // No provider is registered here, so only the embedded texts can be served.
            var start = new AppStart(AppStart.NewAppData());
            await start.LocaleService.InitializeAsync(AppStart.Configuration());
            var translation = start.TranslationService;

            Assert.Equal("Welcome", translation.Translate("Welcome"));
            // Greeting takes format arguments, and "Ada" fills its placeholder.
            Assert.Equal("Hello, Ada!", translation.Translate("Greeting", new object[] { "Ada" }));
            // Settings has its own accessibility text, while Welcome has none and falls back to
            // its plain text on the next line.
            Assert.Equal("Open the settings page", translation.TranslateAccessibility("Settings"));
            Assert.Equal("Welcome", translation.TranslateAccessibility("Welcome"));
            // The extension method, reached by assembly, type and method name, gives the same text
            // as the service.
            Assert.Equal("Welcome", start.Call("Ixlevan.CMF.Locale", "Ixlevan.CMF.Locale.Extensions.StringExtension", "Translate", "Welcome"));
            // A missing key comes back between dollar signs, and the next line shows that
            // arguments are not applied to it.
            Assert.Equal("$Missing$", translation.Translate("Missing"));
            Assert.Equal("$Missing$", translation.Translate("Missing", new object[] { 1 }));
        }

        [Fact]
        public async Task StartWithoutTheResourceThrows()
        {
            var start = new AppStart(AppStart.NewAppData());

            // The Xunit assembly holds no locale resource, so initialising from it must fail.
            var exception = await Assert.ThrowsAnyAsync<Exception>(() =>
                start.LocaleService.InitializeAsync(new LocaleServiceConfiguration(typeof(Assert).Assembly)));
            // The check is by type name, so any exception called CannotLoadLocaleException passes.
            Assert.Equal(nameof(CannotLoadLocaleException), exception.GetType().Name);
        }

        [Fact]
        public async Task SwitchingLocaleRaisesLocaleChangedAndAnUnknownOneKeepsTheTexts()
        {
            var start = new AppStart(AppStart.NewAppData());
            var translation = start.TranslationService;
            // The wait is taken before InitializeAsync, so the change raised by the start is
            // caught, and awaiting it means loading has finished.
            var refreshed = AppStart.NextLocaleChange(translation);
            await start.LocaleService.InitializeAsync(AppStart.Configuration());
            await refreshed;

            var changed = AppStart.NextLocaleChange(translation);
            // Switching from en-GB to fr-FR succeeds, and the event carries both locales.
            Assert.True(await start.LocaleService.LoadLocaleAsync(AppLocale.frFR));
            var args = await changed;
            Assert.Equal("en-GB", args.OldValue.LocaleName);
            Assert.Equal("fr-FR", args.NewValue.LocaleName);
            Assert.Equal("Bienvenue", translation.Translate("Welcome"));
            // Missing in fr-FR, so taken from the default locale's texts.
            Assert.Equal("Settings", translation.Translate("Settings"));

            // it-IT has no texts, so the load returns false and the fr-FR texts stay in place.
            Assert.False(await start.LocaleService.LoadLocaleAsync(AppLocale.itIT));
            Assert.Equal("Bienvenue", translation.Translate("Welcome"));
        }

        [Fact]
        public async Task PreferredProviderTextsFollowTheEmbeddedOnesAndAreCachedForTheNextStart()
        {
            var appData = AppStart.NewAppData();
            var start = new AppStart(appData);
            // Until refreshHold completes, the provider's answer is held back, so the embedded
            // text is seen first.
            var refreshHold = new TaskCompletionSource();
            start.RegisterLocaleService(new TableProvider(PreferredTable, refreshHold.Task));
            var refreshed = AppStart.NextLocaleChange(start.TranslationService);
            await start.LocaleService.InitializeAsync(AppStart.Configuration());
            Assert.Equal("Welcome", start.TranslationService.Translate("Welcome"));
            refreshHold.SetResult();
            await refreshed;
            Assert.Equal("Welcome from the provider", start.TranslationService.Translate("Welcome"));
            // The provider's texts are written to Locales/en-GB.json under the app-data folder.
            Assert.Contains("Welcome from the provider", File.ReadAllText(Path.Combine(appData, "Locales", "en-GB.json")));

            // A fresh cache is served as it is, with the keys only the embedded texts have merged in.
            var provider = new TableProvider(PreferredTable);
            // This second start shares appData, so it finds the cache the first one wrote.
            var next = new AppStart(appData);
            next.RegisterLocaleService(provider);
            await next.LocaleService.InitializeAsync(AppStart.Configuration());
            Assert.Equal("Welcome from the provider", next.TranslationService.Translate("Welcome"));
            Assert.Equal("Hello, Ada!", next.TranslationService.Translate("Greeting", new object[] { "Ada" }));
            // The delay gives any background refresh time to call the provider before Calls is
            // checked.
            await Task.Delay(200);
            Assert.Equal(0, provider.Calls);

            // An out-of-date cache is served, then refreshed from the provider.
            var outOfDate = new AppStart(appData);
            outOfDate.RegisterLocaleService(provider);
            refreshed = AppStart.NextLocaleChange(outOfDate.TranslationService);
            // An UpdateInterval of zero makes the cache out of date at once, so a refresh follows,
            // yet the cached text is served first.
            await outOfDate.LocaleService.InitializeAsync(new LocaleServiceConfiguration(typeof(AppStart).Assembly) { UpdateInterval = TimeSpan.Zero });
            Assert.Equal("Welcome from the provider", outOfDate.TranslationService.Translate("Welcome"));
            await refreshed;
            // The provider is called once, for the refresh of this start.
            Assert.Equal(1, provider.Calls);
        }

        [Fact]
        public async Task ASwitchWhileTheStartRefreshRunsIsNotUndone()
        {
            var start = new AppStart(AppStart.NewAppData());
            var refreshHold = new TaskCompletionSource();
            start.RegisterLocaleService(new TableProvider(PreferredTable, refreshHold.Task));
            await start.LocaleService.InitializeAsync(AppStart.Configuration());
            // The switch to fr-FR completes while the en-GB refresh begun by the start is still
            // held.
            Assert.True(await start.LocaleService.LoadLocaleAsync(AppLocale.frFR));

            // The refresh of en-GB that the start began ends only now, after the switch.
            var changes = new List<string>();
            // The handler is attached only after the switch, so it sees just what the late refresh
            // causes.
            start.TranslationService.LocaleChanged += (sender, args) => changes.Add(args.NewValue.LocaleName);
            refreshHold.SetResult();
            await Task.Delay(200);
            // No LocaleChanged fires within 200 ms, so the late en-GB result does not replace
            // fr-FR.
            Assert.Empty(changes);
        }

        [Fact]
        public async Task WithoutPersistDataNothingIsCached()
        {
            var appData = AppStart.NewAppData();
            var start = new AppStart(appData);
            start.RegisterLocaleService(new TableProvider(PreferredTable));
            var refreshed = AppStart.NextLocaleChange(start.TranslationService);
            // PersistData = false keeps the provider's texts in memory only.
            await start.LocaleService.InitializeAsync(new LocaleServiceConfiguration(typeof(AppStart).Assembly) { PersistData = false });
            await refreshed;

            Assert.Equal("Welcome from the provider", start.TranslationService.Translate("Welcome"));
            // Directory.GetFiles throws on a missing folder, so Locales must exist but hold no
            // file.
            Assert.Empty(Directory.GetFiles(Path.Combine(appData, "Locales")));
        }

        [Fact]
        public async Task AFailingPreferredProviderFallsBackToTheEmbeddedTexts()
        {
            var start = new AppStart(AppStart.NewAppData());
            // A provider given a null table is the failing case, and the texts fall back to the
            // embedded ones.
            var provider = new TableProvider(null);
            start.RegisterLocaleService(provider);
            var refreshed = AppStart.NextLocaleChange(start.TranslationService);
            await start.LocaleService.InitializeAsync(AppStart.Configuration());
            await refreshed;

            Assert.True(await start.LocaleService.LoadLocaleAsync(AppLocale.frFR));
            Assert.Equal("Bienvenue", start.TranslationService.Translate("Welcome"));
            // Two calls: one for en-GB at the start and one for the switch to fr-FR.
            Assert.Equal(2, provider.Calls);
        }

        [Fact]
        public async Task TheTwoProviderRegistrationSetsTheFallback()
        {
            var start = new AppStart(AppStart.NewAppData());
            var refreshHold = new TaskCompletionSource();
            // The first provider is the preferred one and is held. The second sets the fallback,
            // whose text is served until the hold is released.
            start.RegisterLocaleService(new TableProvider(PreferredTable, refreshHold.Task), new TableProvider(new Dictionary<string, string> { ["Welcome"] = "Custom welcome" }));
            var refreshed = AppStart.NextLocaleChange(start.TranslationService);
            await start.LocaleService.InitializeAsync(AppStart.Configuration());

            Assert.Equal("Custom welcome", start.TranslationService.Translate("Welcome"));
            refreshHold.SetResult();
            await refreshed;
            Assert.Equal("Welcome from the provider", start.TranslationService.Translate("Welcome"));

            // A locale with a language name only.
            var languageOnly = (AppLocale)AppLocale.frFR;
            // With LocaleName cleared, only the language name is left. Loading still succeeds, and
            // Welcome still comes from the preferred provider's table.
            languageOnly.LocaleName = null;
            Assert.True(await start.LocaleService.LoadLocaleAsync(languageOnly));
            Assert.Equal("Welcome from the provider", start.TranslationService.Translate("Welcome"));
        }
    }
}
