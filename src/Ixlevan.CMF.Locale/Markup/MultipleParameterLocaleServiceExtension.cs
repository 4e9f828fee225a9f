/*
 * Base for XAML extensions that bind text to a translated, formatted key. ProvideValue checks Key
 * and Parameters, creates a LocaleBindingSource and returns a binding to its Text.
 */
using System;
using Ixlevan.CMF.Locale.Abstractions;
using Xamarin.Forms;

namespace Ixlevan.CMF.Locale.Markup
{
    public abstract class MultipleParameterLocaleServiceExtension : BaseLocaleServiceExtension
    {
        public string Parameters { get; set; }

        /// <summary>
        /// Parameterless form for XAML, using the shared TranslationService.Instance.
        /// </summary>
        public MultipleParameterLocaleServiceExtension() : this(Ixlevan.CMF.Locale.TranslationService.Instance)
        {
        }

        public MultipleParameterLocaleServiceExtension(ITranslationService translationService) : base(translationService)
        {
        }

        public override BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null || string.IsNullOrEmpty(Key))
            {
                throw new InvalidOperationException("Key is required");
            }

            if (Parameters == null)
            {
                throw new InvalidOperationException(nameof(Parameters) + " is required");
            }

            // The whole Parameters string is the single format argument, so "Bob" fills {0}; an
            // empty string still passes the null check above.
            this.BindingSource = new LocaleBindingSource(this.translationService, this.Key, new object[] { this.Parameters });
            return new Binding() { Source = BindingSource, Path = nameof(LocaleBindingSource.Text) };
        }
    }
}
