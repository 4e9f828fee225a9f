using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Markup
{
    /// <summary>
    /// ContentProperty lets XAML pass the key positionally, as in {cmf:Translation Hello}.
    /// </summary>
    [ContentProperty("Key")]
    public abstract class BaseLocaleServiceExtension : IMarkupExtension<BindingBase>
    {
        protected readonly ITranslationService translationService;

        public abstract bool UseAccessibilityKey { get; }

        public abstract BindingBase ProvideValue(IServiceProvider serviceProvider);

        internal virtual LocaleBindingSource BindingSource { get; set; }

        public string Key { get; set; }

        public BaseLocaleServiceExtension(ITranslationService translationService)
        {
            this.translationService = Guard.Against.Null(translationService, nameof(translationService)); 

            // Subscribing here lets every extension refresh its text when the locale changes.
            this.translationService.LocaleChanged += OnLocaleChanged;
        }

        ~BaseLocaleServiceExtension()
        {
            this.translationService.LocaleChanged -= OnLocaleChanged;
        }

        private void OnLocaleChanged(object sender, LocaleChangedEventArgs e)
        {
            // Only extensions that created a BindingSource refresh; the Binding-property path sets
            // none, so its text does not update here.
            BindingSource?.Notify();
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            // The non-generic XAML entry point forwards to the typed overload.
            return ((IMarkupExtension<BindingBase>)this).ProvideValue(serviceProvider);
        }
    }
}
