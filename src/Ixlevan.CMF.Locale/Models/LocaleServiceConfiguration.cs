/*
 * Settings for the locale service, with defaults: British English as the default locale, a
 * "Locales" folder and cache path, "$" as the not-found marker and a 24 hour update interval. The
 * constructors differ only in how ResourceAssemblyName is found, and the parameterless one leaves
 * it null.
 */
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using System;
using System.Reflection;
using Xamarin.Forms;

namespace Ixlevan.CMF.Locale.Models
{
    public class LocaleServiceConfiguration : ILocaleServiceConfiguration
    {
        public ILocale DefaultLocale { get; set; } = AppLocale.enGB;
        public string EmbeddedResourceFolderLocation { get; set; } = "Locales";
        public string NotFoundSymbol { get; set; } = "$";
        public bool PersistData { get; set; } = true;
        public TimeSpan UpdateInterval { get; set; } = TimeSpan.FromHours(24);
        public string CacheStoragePath { get; set; } = "Locales";
        public string ResourceAssemblyName { get; set; }
        /// <summary>
        /// Has no setter, so it keeps the enum's default value.
        /// </summary>
        public ResourceFileType FileExtensionType { get; }
        public bool LanguageOnly { get; set; }
        public bool CaseSensitive { get; set; }
        public bool LogMissingKey { get; set; }

        public LocaleServiceConfiguration()
        {

        }

        public LocaleServiceConfiguration(Assembly assembly)
        {
            assembly = Guard.Against.Null(assembly, nameof(assembly));

            ResourceAssemblyName = assembly.GetName().Name;
        }

        public LocaleServiceConfiguration(Application application)
        {
            application = Guard.Against.Null(application, nameof(application));

            // Takes the assembly declaring the runtime Application type, not the Xamarin.Forms
            // one.
            ResourceAssemblyName = application.GetType().Assembly.GetName().Name;
        }
    }
}
