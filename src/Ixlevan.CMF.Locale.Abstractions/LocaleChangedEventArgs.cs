/*
 * Event data for a locale change, holding the previous and the new locale. The constructor sets
 * both once, and they have no setters, so handlers cannot change them.
 */
using System;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public class LocaleChangedEventArgs : EventArgs
    {
        public ILocale OldValue { get; }
        public ILocale NewValue { get; }

        public LocaleChangedEventArgs(ILocale oldValue, ILocale newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
