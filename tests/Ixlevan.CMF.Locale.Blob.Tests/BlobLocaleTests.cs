/*
 * Runs the blob locale provider and its Prism registration against a real blob container holding
 * v1/fr-FR.json, v1/fr.json and v1/IT-it.json. Registration must reject null arguments before
 * registering anything. Without a locale or a blob configuration, the provider returns null and
 * logs a warning. With both, it reads the locale's resource file under the version prefix, or
 * lists the container and matches names in any case when asked to check that files exist. A
 * started service loads a locale from blobs and writes it to the app data Locales folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Blob.Abstractions;
using Ixlevan.CMF.Locale.Blob.Models;
using Ixlevan.CMF.Locale.Blob.Prism;
using Ixlevan.CMF.Locale.Blob.Singleton;
using Ixlevan.CMF.Locale.Models;
using Prism.Ioc;
using Xunit;

namespace Ixlevan.CMF.Locale.Blob.Tests
{
    /// <summary>
    /// The blob provider and its Prism registration share the locale singletons, so the tests run
    /// in the order written: nothing registered, nothing configured, then configured, then started.
    /// </summary>
    [TestCaseOrderer("Ixlevan.CMF.Locale.Blob.Tests.WrittenOrder", "Ixlevan.CMF.Locale.Blob.Tests")]
    public class BlobLocaleTests : IClassFixture<BlobContainer>
    {
        /// <summary>
        /// Created once for the whole class, it gives the container's URI and the temporary app
        /// data folder.
        /// </summary>
        private readonly BlobContainer blobs;

        public BlobLocaleTests(BlobContainer blobs) => this.blobs = blobs;

        [Fact]
        public void RegistrationWithANullArgumentThrowsBeforeRegistering()
        {
            var container = new ContainerExtension();
            var fallback = TranslationResourceLocator.Instance.GetFallbackResourceProvider();

            // Each overload is tried with one argument null in turn. The asserts after it require
            // that the throw comes before any registration and before the blob configuration
            // singleton is set.
            Assert.Throws<ArgumentNullException>(() => container.RegisterBlobLocaleService(null));
            Assert.Throws<ArgumentNullException>(() => container.RegisterBlobLocaleService(null, fallback));
            Assert.Throws<ArgumentNullException>(() => container.RegisterBlobLocaleService(LocaleBlobConfiguration.Build(this.blobs.Uri, "v1"), null));
            Assert.False(container.IsRegistered<ITranslationResourceProvider>());
            Assert.False(container.IsRegistered<ILocaleService>());
            // This test runs first, so nothing else has set the singleton either.
            Assert.Null(BlobStorageSingleton.BlobConfigurationService.Configuration);
        }

        [Fact]
        public async Task ProviderWithoutAConfigurationGivesNullAndLogs()
        {
            var container = new ContainerExtension();
            container.RegisterBlobLocaleService(LocaleBlobConfiguration.Build(this.blobs.Uri, "v1"));
            var provider = container.Resolve<ITranslationResourceProvider>();
            using var log = new LogCapture();

            // No locale service configuration has been set yet, so the provider gives null and
            // logs.
            Assert.Null(await provider.GetTranslationsForLocale(AppLocale.frFR));
            // Locale configuration is now present but blob configuration is cleared, so the second
            // call fails on the blob side only.
            container.Resolve<ILocaleServiceConfigurationService>().Configuration = new LocaleServiceConfiguration(this.GetType().Assembly);
            container.Resolve<ILocaleBlobConfigurationService>().Configuration = null;
            Assert.Null(await provider.GetTranslationsForLocale(AppLocale.frFR));

            Assert.Contains(log.Messages, m => m.Contains("has not yet been configured: Ixlevan.CMF.Locale."));
            Assert.Contains(log.Messages, m => m.Contains("has not yet been configured: Ixlevan.CMF.Locale.Blob."));
        }

        [Theory]
        [InlineData(false, "Bienvenue (fr-FR)")]
        [InlineData(true, "Bienvenue (fr)")]
        public async Task ProviderReadsTheLocaleFileUnderTheVersionPrefix(bool languageOnly, string expected)
        {
            // For fr-FR, languageOnly false names the file "fr-FR.json" and yields "Bienvenue
            // (fr-FR)". True names it "fr.json" and yields "Bienvenue (fr)". Both are read under
            // the "v1" prefix.
            var container = this.Register(LocaleBlobConfiguration.Build(this.blobs.Uri, "v1"), languageOnly);

            var translations = await container.Resolve<ITranslationResourceProvider>().GetTranslationsForLocale(AppLocale.frFR);

            Assert.Equal(expected, translations.Translations["Welcome"]);
        }

        [Fact]
        public async Task ListingReadsABlobMatchedInAnyCaseAndSkipsAMissingOne()
        {
            // With the existence check on, it-IT must find the blob stored as "v1/IT-it.json", so
            // the name match ignores case.
            var container = this.Register(LocaleBlobConfiguration.Build(this.blobs.Uri, "v1", queryFileExistance: true), false);
            var provider = container.Resolve<ITranslationResourceProvider>();
            using var log = new LogCapture();

            Assert.Equal("Benvenuto", (await provider.GetTranslationsForLocale(AppLocale.itIT)).Translations["Welcome"]);
            // es-ES has no blob, so the result is null, with a warning and no error.
            Assert.Null(await provider.GetTranslationsForLocale(AppLocale.esES));
            Assert.Contains(log.Messages, m => m.Contains("[WARNING] Unable to get resource name for locale:es-ES"));
            Assert.DoesNotContain(log.Messages, m => m.Contains("[ERROR]"));

            // The URI plus "-missing" names a container that does not exist, so the lookup throws.
            // The error is logged and the result is still null.
            container.Resolve<ILocaleBlobConfigurationService>().Configuration = LocaleBlobConfiguration.Build(new Uri(this.blobs.Uri + "-missing"), "v1", true);
            Assert.Null(await provider.GetTranslationsForLocale(AppLocale.itIT));
            Assert.Contains(log.Messages, m => m.Contains("[ERROR] An exception occurred locating resource for locale: it-IT"));
        }

        [Fact]
        public async Task RegisteredServiceStartsFromEmbeddedTextsThenLoadsAndCachesALocaleFromBlobs()
        {
            var container = new ContainerExtension();
            container.RegisterBlobLocaleService(LocaleBlobConfiguration.Build(this.blobs.Uri, "v1"));
            var localeService = container.Resolve<ILocaleService>();
            var translation = container.Resolve<ITranslationService>();

            // Before any blob locale loads, "Welcome" translates to "Welcome".
            await localeService.InitializeAsync(new LocaleServiceConfiguration(this.GetType().Assembly));
            Assert.Equal("Welcome", translation.Translate("Welcome"));

            // The loaded locale is also written to Locales/fr-FR.json under the fixture's app data
            // folder, which ESSENTIALS_APP_DATA_DIRECTORY points to.
            Assert.True(await localeService.LoadLocaleAsync(AppLocale.frFR));
            Assert.Equal("Bienvenue (fr-FR)", translation.Translate("Welcome"));
            Assert.Contains("Bienvenue (fr-FR)", File.ReadAllText(Path.Combine(this.blobs.AppData, "Locales", "fr-FR.json")));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RegistrationRegistersEveryLocaleService(bool withFallback)
        {
            var container = new ContainerExtension();
            var configuration = LocaleBlobConfiguration.Build(this.blobs.Uri, "v1");
            if (withFallback)
            {
                container.RegisterBlobLocaleService(configuration, TranslationResourceLocator.Instance.GetFallbackResourceProvider());
            }
            else
            {
                container.RegisterBlobLocaleService(configuration);
            }

            Assert.True(container.IsRegistered<ITranslationService>());
            Assert.True(container.IsRegistered<ITranslationResourceUpdater>());
            Assert.True(container.IsRegistered<ILocaleService>());
            Assert.True(container.IsRegistered<ILocaleServiceConfigurationService>());
            Assert.Same(configuration, container.Resolve<ILocaleBlobConfigurationService>().Configuration);
            // Both resolves must give the same instance, so the registered provider is also the
            // one the locator prefers.
            Assert.Same(container.Resolve<ITranslationResourceProvider>(), container.Resolve<ITranslationResourceLocator>().GetPreferedResourceProvider());
        }

        /// <summary>
        /// Registers the service and sets the locale configuration for this assembly with the given
        /// LanguageOnly. The blob configuration comes from the registration itself.
        /// </summary>
        private ContainerExtension Register(ILocaleBlobConfiguration configuration, bool languageOnly)
        {
            var container = new ContainerExtension();
            container.RegisterBlobLocaleService(configuration);
            container.Resolve<ILocaleServiceConfigurationService>().Configuration =
                new LocaleServiceConfiguration(this.GetType().Assembly) { LanguageOnly = languageOnly };
            return container;
        }
    }
}
