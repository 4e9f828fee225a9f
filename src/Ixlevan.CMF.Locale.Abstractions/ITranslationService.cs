/*
 * Translates keys to strings, with an overload that takes format arguments and a separate
 * accessibility variant. It also exposes a LocaleChanged event that carries the old and new
 * locale.
 */
using System;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ITranslationService
    {
        string Translate(string key);

        string Translate(string key, object[] args);

        string TranslateAccessibility(string key);

        event EventHandler<LocaleChangedEventArgs> LocaleChanged;
    }
}
