/*
 * Holds one translation table per locale and answers key lookups for the XAML extensions and
 * converters. Each lookup tries the selected locale's table, then the default locale's table, and
 * finally returns the key wrapped in the not-found symbol. UpdateTranslations merges a new table
 * over any existing one for the same locale. RaiseLocaleChanged tells subscribers such as the
 * markup extensions to refresh. Configuration and selected locale are read afresh on every lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;

namespace Ixlevan.CMF.Locale.Services
{
    internal class TranslationServiceImplementation : LocaleBase, ITranslationService, ITranslationResourceUpdater
    {
        private const string AccessibilityKeyPrefix = "Accessibility";

		private readonly ILocaleServiceConfigurationService configurationService;
		private readonly ISelectedLocaleService selectedLocaleService;
        private readonly List<ILocalisedTranslations> localeDetails;
        private readonly List<ILocalisedTranslations> fallbackLocaleDetails;

        /// <summary>
        /// Evaluated on every access; when the service has no configuration, a new default object
        /// is made each time.
        /// </summary>
        private ILocaleServiceConfiguration configuration => configurationService.Configuration ?? new LocaleServiceConfiguration();

        private ILocalisedTranslations currentLocaleDetail 
        {
            get
            {
                var currentLocale = selectedLocaleService.SelectedLocale;
                // Matches on LocaleName ignoring case, so "en-gb" finds the "en-GB" table; no
                // selected locale or no matching table gives null.
                return localeDetails?.FirstOrDefault(l => string.Equals(l.Locale.LocaleName, currentLocale?.LocaleName, StringComparison.OrdinalIgnoreCase));
            }
        }
        private ILocalisedTranslations fallbackLocaleDetail
        {
            get
            {
                // The configured default locale's table, loaded by InitializeAsync and kept when
                // another locale is selected.
                var fallbackLocale = configuration.DefaultLocale;
                return localeDetails?.FirstOrDefault(l => string.Equals(l.Locale.LocaleName, fallbackLocale?.LocaleName, StringComparison.OrdinalIgnoreCase));
            }
        }

        public event EventHandler<LocaleChangedEventArgs> LocaleChanged;

        public TranslationServiceImplementation(ILocaleServiceConfigurationService configurationService, 
            ILocaleLogger localeLogger, 
            ISelectedLocaleService selectedLocaleService) : base(localeLogger)
        {
            this.configurationService = Guard.Against.Null(configurationService, nameof(configurationService));
            this.selectedLocaleService = Guard.Against.Null(selectedLocaleService, nameof(selectedLocaleService));
            this.fallbackLocaleDetails = new List<ILocalisedTranslations>();
            this.localeDetails = new List<ILocalisedTranslations>();
        }

        /// <summary>
        /// Checking ContainsKey before the indexer keeps a missing key from throwing
        /// KeyNotFoundException.
        /// </summary>
        private bool SelectedLocaleContainsKey(string key, out string value)
        {
            value = null;

            var localeDetail = currentLocaleDetail;
            if (localeDetail == null || 
                !localeDetail.Translations.ContainsKey(key))
            {
                return false;
            }

            value = localeDetail.Translations[key];
            return true;
        }

        private bool FallbackLocaleContainsKey(string key, out string value)
        {
            value = null;

            var localeDetail = fallbackLocaleDetail;
            if (localeDetail == null ||
                !localeDetail.Translations.ContainsKey(key))
            {
                return false;
            }

            value = localeDetail.Translations[key];
            return true;
        }

        private string ReturnFallback(string key)
        {
            // With the default symbol "$", a missing key "Title" comes back as "$Title$".
            return $"{configuration.NotFoundSymbol}{key}{configuration.NotFoundSymbol}";
        }

        private void LogMissingKey(string key, TranslationSource source)
        {
            // Silent unless enabled; the default configuration leaves LogMissingKey false.
            if (!configuration.LogMissingKey)
            {
                return;
            }

            switch (source)
            {
                case TranslationSource.Fallback:
                    localeLogger.WriteWarning($"Key not found for fallback provider, please add key: {key}");
                    break;
                case TranslationSource.Preferred:
                    localeLogger.WriteWarning($"Key not found for preffered provider, looking for fallback value: {key}");
                    break;
            }
        }

        private string FormatTranslatedString(string translatedString, object[] args)
        {
            // Standard composite formatting: "Hi {0}" with ["Ann"] gives "Hi Ann", and a
            // placeholder beyond the arguments throws FormatException.
            return string.Format(translatedString, args);
        }

        public string Translate(string key)
        {
            if (SelectedLocaleContainsKey(key, out var translation))
            {
                return translation;
            }

            // This is logged before the fallback lookup, so a key missing from both tables logs
            // two warnings when logging is on.
            LogMissingKey(key, TranslationSource.Preferred);
            if (FallbackLocaleContainsKey(key, out var fallback))
            {
                return fallback;
            }

            LogMissingKey(key, TranslationSource.Fallback);
            return ReturnFallback(key);
        }

        public string Translate(string key, object[] args)
        {
            if (SelectedLocaleContainsKey(key, out var translation))
            {
                return FormatTranslatedString(translation, args);
            }

            LogMissingKey(key, TranslationSource.Preferred);
            if (FallbackLocaleContainsKey(key, out var fallback))
            {
                return FormatTranslatedString(fallback, args);
            }

            LogMissingKey(key, TranslationSource.Fallback);
            return ReturnFallback(key);
        }

        public string TranslateAccessibility(string key)
        {
            // The prefix is joined with no separator: key "Save" is looked up as
            // "AccessibilitySave" in both tables before plain Translate("Save") is tried.
            var lookUpKey = $"{AccessibilityKeyPrefix}{key}";
            if (SelectedLocaleContainsKey(lookUpKey, out var translation))
            {
                return translation;
            }

            // Misses on the prefixed key are not logged; only the final Translate call may log.
            if (FallbackLocaleContainsKey(lookUpKey, out var fallback))
            {
                return fallback;
            }

            return Translate(key);
        }
        

        public void UpdateTranslations(ILocalisedTranslations translations)
        {
            // The incoming table and its Locale must be non-null. A table for the same locale
            // name, ignoring case, is merged and replaced.
            var existingTranslations = localeDetails.FirstOrDefault(l => string.Equals(l.Locale.LocaleName, translations.Locale.LocaleName, StringComparison.OrdinalIgnoreCase));
            if (existingTranslations != null)
            {
                localeLogger.WriteInformation($"Updating translations for locale: {translations.Locale.PreferredName()}");
                foreach (var translation in existingTranslations.Translations)
                {
                    // New values win: keys only in the old table are copied into the incoming
                    // dictionary, which is itself changed, and keys present in both keep the new
                    // text.
                    if (!translations.Translations.ContainsKey(translation.Key))
                    {
                        translations.Translations.Add(translation.Key, translation.Value);
                    }
                }

                localeDetails.Remove(existingTranslations);
            }

            // The merged table goes to the end of the list. Lookups take the first match by name,
            // and the merge keeps at most one table per locale.
            localeDetails.Add(translations);
        }

        public void RaiseLocaleChanged(ILocale oldValue, ILocale newValue)
        {
            LocaleChangedEventArgs args = new LocaleChangedEventArgs(oldValue, newValue);
            // Subscribers run synchronously on the calling thread; each markup extension then
            // calls Notify on its binding source.
            this.LocaleChanged?.Invoke(this, args);
        }
    }
}
