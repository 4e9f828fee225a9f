/*
 * Turns a raw resource string into translations for a locale, and supports only the JSON file
 * type. The constructor accepts only the JSON resource parser. Each parse is handed to that
 * parser, and the resulting key/value dictionary is wrapped with the locale.
 */
using System;
using System.Collections.Generic;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;

namespace Ixlevan.CMF.Locale.Managers
{
    /// <inheritdoc cref="IResourceParserManager" />
    public class ResourceParserManager : LocaleBase, IResourceParserManager
    {
        private readonly IResourceParser jsonResourceParser;

        /// <summary>
        /// The constructor is internal. A null parser throws ArgumentNullException, and a parser of
        /// any other type throws ArgumentException.
        /// </summary>
        internal ResourceParserManager(ILocaleLogger localeLogger, IResourceParser jsonResourceParser) :
            base(localeLogger)
        {
            this.jsonResourceParser = Guard.Against.NullOrNotJsonParser(jsonResourceParser, nameof(jsonResourceParser));
        }

        /// <inheritdoc />
        public ILocalisedTranslations ParseResourceStringForFileType(string resourceString,
                                                                     ResourceFileType resourceFileType,
                                                                     ILocale locale)
        {
            resourceString = Guard.Against.Null(resourceString, nameof(resourceString));
            locale = Guard.Against.Null(locale, nameof(locale));

            // Any other file type is rejected with NotSupportedException before parsing starts.
            if (resourceFileType != ResourceFileType.JSON)
            {
                throw new NotSupportedException($"File type is not currently supported: {resourceFileType}");
            }

            var parsedResources = jsonResourceParser.ParseResourceString(resourceString);

            if (parsedResources == null)
            {
                // A null parse result becomes an empty dictionary, so the returned translations
                // are never built from null.
                parsedResources = new Dictionary<string, string>();
            }

            return new LocalisedTranslations(locale, parsedResources);
        }
    }
}
