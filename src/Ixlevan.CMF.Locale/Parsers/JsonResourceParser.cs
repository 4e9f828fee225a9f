/*
 * Turns a flat JSON object such as {"Hello":"Bonjour"} into a key-to-text dictionary.
 */
using System;
using System.Collections.Generic;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Newtonsoft.Json;

namespace Ixlevan.CMF.Locale.Parsers
{
    internal class JsonResourceParser : LocaleBase, IResourceParser
    {
        internal JsonResourceParser(ILocaleLogger localeLogger) : base(localeLogger)
        {
        }

        public Dictionary<string, string> ParseResourceString(string resourceString)
        {
            // A null string throws here, outside the try. Malformed JSON is instead logged in full
            // and gives null, so callers must check for it.
            resourceString = Guard.Against.Null(resourceString, nameof(resourceString));

            try
            {
                return JsonConvert.DeserializeObject<Dictionary<string, string>>(resourceString);
            }
            catch(Exception ex)
            {
                this.localeLogger.WriteError(ex, $"An exception occurred parsing resource string as dictionary:{Environment.NewLine}{resourceString}");
                return null;
            }
        }
    }
}
