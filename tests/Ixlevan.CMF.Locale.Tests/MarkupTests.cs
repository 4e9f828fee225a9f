/*
 * Checks the XAML markup extensions against the singleton locale and translation services. Each
 * extension's ProvideValue gives a Binding whose Source is a LocaleBindingSource, and the test
 * expects that source to raise a Text change on a locale switch. The app-data environment variable
 * is set before the singletons are initialised. Helpers marked NoInlining keep the extensions they
 * build out of the test method's frame, so the garbage collector can reclaim them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Markup;
using Ixlevan.CMF.Locale.Models;
using Xamarin.Forms;
using Xunit;

namespace Ixlevan.CMF.Locale.Tests
{
    public class MarkupTests
    {
        [Fact]
        public async Task MarkupBindingsFollowTheLocale()
        {
            // Set before LocaleService.Instance is initialised, so its cache goes to a new folder.
            Environment.SetEnvironmentVariable("ESSENTIALS_APP_DATA_DIRECTORY", AppStart.NewAppData());
            var refreshed = AppStart.NextLocaleChange(TranslationService.Instance);
            await LocaleService.Instance.InitializeAsync(AppStart.Configuration());
            await refreshed;

            var text = Provided("Welcome");
            // ProvideValue is called with a null service provider, as the extensions need none
            // here.
            var accessibility = (LocaleBindingSource)((Binding)new AccessibilityTranslation { Key = "Settings" }.ProvideValue(null)).Source;
            var formatted = (LocaleBindingSource)((Binding)new FormattedTranslation { Key = "Greeting", Parameters = "Ada" }.ProvideValue(null)).Source;
            Assert.Equal("Welcome", text.Text);
            Assert.Equal("Open the settings page", accessibility.Text);
            Assert.Equal("Hello, Ada!", formatted.Text);

            var notified = new List<string>();
            // Records property names, so the test can check that a switch raises exactly one Text
            // notification.
            text.PropertyChanged += (sender, args) => notified.Add(args.PropertyName);
            // An extension whose binding is gone is let go; one whose binding is in use still follows,
            // though nothing holds the extension itself, as after XAML.
            var dropped = Dropped();
            // After collection the weak reference must be dead, so the services do not keep an
            // extension whose binding was dropped.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(dropped.IsAlive);
            Assert.True(await LocaleService.Instance.LoadLocaleAsync(AppLocale.frFR));
            // The source of the extension that was let go raised nothing, and the kept one raised
            // Text once.
            Assert.Equal(new[] { nameof(LocaleBindingSource.Text) }, notified);
            Assert.Equal("Bienvenue", text.Text);
            Assert.Equal("Bonjour, Ada !", formatted.Text);

            // With Binding set, the extension binds to that path and formats the bound value
            // through its converter.
            var bound = (Binding)new Translation { Key = "Greeting", Binding = "Name" }.ProvideValue(null);
            Assert.Equal("Name", bound.Path);
            Assert.Equal("Bonjour, Ada !", bound.Converter.Convert("Ada", typeof(string), bound.ConverterParameter, null));
            // A non-string value with no converter parameter comes back unchanged: 5 in, 5 out.
            Assert.Equal(5, bound.Converter.Convert(5, typeof(string), null, null));

            // With no Key, ProvideValue gives null.
            Assert.Null(new Translation().ProvideValue(null));
            // FormattedTranslation needs both Key and Parameters, and the next line shows that a
            // Key alone still throws.
            Assert.Throws<InvalidOperationException>(() => new FormattedTranslation().ProvideValue(null));
            Assert.Throws<InvalidOperationException>(() => new FormattedTranslation { Key = "Greeting" }.ProvideValue(null));
        }

        /// <summary>
        /// NoInlining keeps the Translation local out of the caller's frame, so only its binding
        /// source stays referenced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static LocaleBindingSource Provided(string key) => (LocaleBindingSource)((Binding)new Translation { Key = key }.ProvideValue(null)).Source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference Dropped()
        {
            // The extension is referenced only in this frame, and the Binding that ProvideValue
            // returns is thrown away.
            var extension = new Translation { Key = "Welcome" };
            extension.ProvideValue(null);
            return new WeakReference(extension);
        }
    }
}
