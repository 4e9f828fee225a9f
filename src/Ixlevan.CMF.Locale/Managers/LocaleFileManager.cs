/*
 * Reads and writes cached translation files in a folder under the app data directory, and creates
 * that folder on demand before each operation. Files are listed and read through the injected
 * directory and file abstractions. The cache serializer converts their text to translations and
 * back. ReadTranslations uses the file name as given, while WriteTranslations appends ".json", so
 * a file written as "en-GB" must be read back as "en-GB.json".
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Models;
using Xamarin.Essentials.Interfaces;

namespace Ixlevan.CMF.Locale.Managers
{
    /// <inheritdoc cref="ILocaleFileManager"/>
    /// <seealso cref="LocaleBase" />
    public class LocaleFileManager : LocaleBase, ILocaleFileManager
    {
        private readonly ILocaleServiceConfigurationService configurationService;
        private readonly IDirectory directory;
        private readonly IFile            file;
        private readonly IFileSystem      fileSystem;
        private readonly ILocaleCacheSerializer localeCacheSerializer;

        /// <summary>
        ///     Initializes a new instance of the <see cref="LocaleFileManager" /> class.
        /// </summary>
        public LocaleFileManager(ILocaleServiceConfigurationService configurationService, IDirectory directory,
                                 IFile file, IFileSystem fileSystem, ILocaleCacheSerializer localeCacheSerializer,
                                 ILocaleLogger localeLogger) : base(localeLogger)
        {
            this.configurationService = Guard.Against.Null(configurationService, nameof(configurationService));
            this.directory = Guard.Against.Null(directory, nameof(directory));
            this.file = Guard.Against.Null(file, nameof(file));
            this.fileSystem = Guard.Against.Null(fileSystem, nameof(fileSystem));
            this.localeCacheSerializer =
                Guard.Against.Null(localeCacheSerializer, nameof(localeCacheSerializer));
        }

        private string EnsureLocaleFolderCreated()
        {
            // A missing configuration falls back to a new default LocaleServiceConfiguration, so
            // its CacheStoragePath decides the folder.
            var configuration = configurationService.Configuration ?? new LocaleServiceConfiguration();
            var localeStoragePath = Path.Combine(fileSystem.AppDataDirectory, configuration.CacheStoragePath);

            if (!System.IO.Directory.Exists(localeStoragePath))
            {
                // CreateDirectory also creates any missing parent folders along the cache path.
                System.IO.Directory.CreateDirectory(localeStoragePath);
            }

            return localeStoragePath;
        }

        /// <inheritdoc />
        public List<string> GetLocaleDirectoryFileNames()
        {
            // Each public operation starts here, so the folder exists before any file is listed,
            // read or written.
            var localeStoragePath = EnsureLocaleFolderCreated();
            return directory.GetFiles(localeStoragePath).ToList();
        }

        /// <inheritdoc />
        public ILocalisedTranslations? ReadTranslations(ILocale locale, string fileName)
        {
            var localeStoragePath = EnsureLocaleFolderCreated();
            var localeFile        = Path.Combine(localeStoragePath, fileName);

            // A missing file or an empty one yields null rather than an exception, so callers
            // treat both as having no cached translations.
            if (!file.Exists(localeFile))
            {
                return null;
            }

            var translationString = file.ReadAllText(localeFile);

            if (string.IsNullOrEmpty(translationString))
            {
                return null;
            }

            return localeCacheSerializer.DeserializeTranslations(locale, translationString);
        }

        /// <inheritdoc />
        public async Task<bool> WriteTranslations(string fileName, ILocalisedTranslations translations)
        {
            var localeStoragePath = EnsureLocaleFolderCreated();
            var localeFile        = Path.Combine(localeStoragePath, fileName + ".json");

            try
            {
                var translationsString = localeCacheSerializer.SerializeTranslations(translations);
                // Passing default(CancellationToken) means the write cannot be cancelled.
                await file.WriteAllTextAsync(localeFile, translationsString, default(CancellationToken));

                return true;
            } catch (Exception ex)
            {
                // Any serialization or write failure is logged with the bare file name and
                // reported as false instead of being thrown.
                localeLogger.WriteError(ex, $"An exception occurred writing content to file: {fileName}");
                return false;
            }
        }
    }
}
