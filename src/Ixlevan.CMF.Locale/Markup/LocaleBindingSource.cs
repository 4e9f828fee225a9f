/*
 * Exposes a translated string for data binding: Text looks up the stored key through the
 * translation service on every read, and Notify raises PropertyChanged for Text so bound targets
 * read it again.
 */
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using System.ComponentModel;

namespace Ixlevan.CMF.Locale.Markup
{
    class LocaleBindingSource : INotifyPropertyChanged
    {
        readonly ITranslationService translationService;
        readonly string key;
        /// <summary>
        /// Stays null when the first constructor is used, which is how Text tells the parameterized
        /// case apart.
        /// </summary>
        readonly object[] parameters;
        readonly bool useAccessibilityText;

        public event PropertyChangedEventHandler PropertyChanged;

        public LocaleBindingSource(ITranslationService translationService, string key, bool useAccessibilityText)
        {
            this.translationService = Guard.Against.Null(translationService, nameof(translationService));
            this.key = Guard.Against.NullOrEmpty(key, nameof(key));
            this.useAccessibilityText = useAccessibilityText;
        }

        /// <summary>
        /// Requires a non-null array and always turns accessibility text off, so the branches in
        /// Text never both apply.
        /// </summary>
        public LocaleBindingSource(ITranslationService translationService, string key, object[] parameters)
        {
            this.translationService = Guard.Against.Null(translationService, nameof(translationService));
            this.key = Guard.Against.NullOrEmpty(key, nameof(key));
            this.useAccessibilityText = false;
            this.parameters = Guard.Against.Null(parameters, nameof(parameters));
        }

        public string Text
        {
            get
            {
                // Parameters are checked first; an empty array still takes this branch rather than
                // the plain lookup.
                if (parameters != null)
                {
                    return translationService.Translate(key, parameters);
                }
                else if (useAccessibilityText)
                {
                    return translationService.TranslateAccessibility(key);
                }
                return translationService.Translate(key);
            }
        }

        public void Notify()
        {
            var args = new PropertyChangedEventArgs(nameof(Text));
            // Nothing is cached, so each listener that re-reads Text gets a fresh lookup.
            PropertyChanged?.Invoke(this, args);
        }
    }
}
