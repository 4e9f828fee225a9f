/*
 * Converts a locale's translations to and from a flat JSON object of string keys and values using
 * Newtonsoft.Json. Deserialization catches any exception, logs it and returns null.
 */
#nullable enable

using System;
using System.Collections.Generic;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Ixlevan.CMF.Locale.Managers
{
    /// <inheritdoc cref="ILocaleCacheSerializer" />
    public class NewtonsoftCacheSerializer : LocaleBase, ILocaleCacheSerializer
    {
        public NewtonsoftCacheSerializer(ILocaleLogger localeLogger) : base(localeLogger)
        {
        }

        /// <summary>
        /// This is an expression-bodied property, so a new settings object is built on every
        /// access. The default contract resolver keeps dictionary keys exactly as stored.
        /// </summary>
        private static JsonSerializerSettings serializerSettings =>
            new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver(),
            };

        /// <inheritdoc />
        public ILocalisedTranslations? DeserializeTranslations(ILocale locale, string translations)
        {
            try
            {
                var translationDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(translations);

                // The JSON text "null" deserializes to a null dictionary without throwing, and
                // this branch handles that case.
                if (translationDictionary == null)
                {
                    localeLogger.WriteWarning("Unable to deserialize dictionary from string: " + translations);
                    return null;
                }

                return new LocalisedTranslations(locale, translationDictionary);
            }
            catch (Exception ex)
            {
                // The log entry includes the whole raw input after the locale's preferred name.
                localeLogger.WriteError(
                    ex, $"An error occurred deserializing translation string for locale: {locale.PreferredName()}{Environment.NewLine}" +
                        translations);
                return null;
            }
        }

        /// <inheritdoc />
        public string SerializeTranslations(ILocalisedTranslations translations) =>
            JsonConvert.SerializeObject(translations.Translations, serializerSettings);
    }
}
