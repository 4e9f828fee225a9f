/*
 * Exception for a locale that could not be loaded, whose message names the locale, or says the
 * locale was null when none is passed.
 */
using System;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Exceptions
{
    public class CannotLoadLocaleException : CMFLocaleException
    {
        public CannotLoadLocaleException(ILocale locale) : base(FormatExceptionMessage(locale))
        {
        }
        
        public CannotLoadLocaleException(ILocale locale, Exception inner) : base(FormatExceptionMessage(locale), inner)
        {
        }

        private static string FormatExceptionMessage(ILocale locale)
        {
            if (locale == null)
            {
                return "Unable to load null locale";
            }
            
            // A null LocaleName falls back to LanguageName, but an empty one does not, because ??
            // only tests for null.
            var localeName = locale.LocaleName ?? locale.LanguageName;
            
            return $"Unable to load locale: {localeName}";
        }
    }
}
