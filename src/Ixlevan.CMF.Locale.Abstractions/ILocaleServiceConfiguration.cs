/*
 * Read-only settings for the locale service. They cover the assembly and embedded folder that hold
 * resources, their file format, the default locale, the placeholder for missing keys, cache
 * persistence with its path and update interval, and lookup options for language-only matching,
 * case sensitivity and missing-key logging.
 */
using System;
using Ixlevan.CMF.Locale.Abstractions.Enums;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleServiceConfiguration
    {
        string ResourceAssemblyName { get; }

        ILocale DefaultLocale { get; }

        string NotFoundSymbol { get; }

        ResourceFileType FileExtensionType { get; }

        string EmbeddedResourceFolderLocation { get; }

        bool PersistData { get; }

        TimeSpan UpdateInterval { get; }

        string CacheStoragePath { get; }

        bool LanguageOnly { get; }

        bool CaseSensitive { get; }

        bool LogMissingKey { get; }
    }
}
