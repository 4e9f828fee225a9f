/*
 * Process-wide access point for the locale logger. Instance returns the logger set through
 * SetInstance if there is one, and otherwise a default implementation that is created lazily,
 * once, in a thread-safe way.
 */
#nullable enable

using System;
using System.ComponentModel;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Logging
{
    /// <summary>
    ///     Locale log helper
    /// </summary>
    public static class LocaleLogger
    {
        private static ILocaleLogger? customInstance;

        private static readonly Lazy<ILocaleLogger> defaultInstance =
            new Lazy<ILocaleLogger>(LoggerFactory, true);

        public static ILocaleLogger Instance
        {
            get => customInstance ?? defaultInstance.Value;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetInstance(ILocaleLogger instance)
        {
            // Passing null makes Instance return the default logger again.
            customInstance = instance;
        }
        private static ILocaleLogger LoggerFactory()
        {
            return new LocaleLoggerImplementation();
        }
    }
}
