using System;
using System.Runtime.CompilerServices;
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
        private static readonly ConditionalWeakTable<LocaleBindingSource, BaseLocaleServiceExtension> extensionsOfSources = new ConditionalWeakTable<LocaleBindingSource, BaseLocaleServiceExtension>();
        private readonly EventHandler<LocaleChangedEventArgs> localeChangedHandler;
        private LocaleBindingSource bindingSource;

        public abstract bool UseAccessibilityKey { get; }

        public abstract BindingBase ProvideValue(IServiceProvider serviceProvider);

        /// <summary>
        /// The source keeps the extension that set it alive, so the extension refreshes it for as
        /// long as a binding uses the source, though XAML drops the extension itself.
        /// </summary>
        internal virtual LocaleBindingSource BindingSource
        {
            get => this.bindingSource;
            set
            {
                this.bindingSource = value;
                if (value != null)
                {
                    extensionsOfSources.AddOrUpdate(value, this);
                }
            }
        }

        public string Key { get; set; }

        public BaseLocaleServiceExtension(ITranslationService translationService)
        {
            this.translationService = Guard.Against.Null(translationService, nameof(translationService)); 

            // Subscribing here lets every extension refresh its text when the locale changes. The
            // service holds the extension only weakly, so one no longer used can be collected and
            // its finalizer unsubscribes.
            var extension = new WeakReference<BaseLocaleServiceExtension>(this);
            this.localeChangedHandler = (sender, e) =>
            {
                if (extension.TryGetTarget(out var target))
                {
                    target.OnLocaleChanged(sender, e);
                }
            };
            this.translationService.LocaleChanged += this.localeChangedHandler;
        }

        ~BaseLocaleServiceExtension()
        {
            this.translationService.LocaleChanged -= this.localeChangedHandler;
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
