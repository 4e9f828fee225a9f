/*
 * Base for XAML extensions that translate one key. It either binds to the Text of a
 * LocaleBindingSource or, when Binding is set, converts a bound value with LocaleConverter.
 */
using System;
using Xamarin.Forms;
using Ixlevan.CMF.Locale.Services;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Logging;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Markup
{
    public abstract class SingleParameterLocaleServiceExtension : BaseLocaleServiceExtension
    {
        /// <summary>
        /// One converter instance is shared by every extension, since LocaleConverter keeps no
        /// state.
        /// </summary>
        private static IValueConverter converter = new LocaleConverter();
        private readonly ILocaleLogger localeLogger;

        public string Binding { get; set; }

        public SingleParameterLocaleServiceExtension() : this(LocaleLogger.Instance, TranslationService.Instance)
        {
            
        }

        public SingleParameterLocaleServiceExtension(ILocaleLogger localeLogger, ITranslationService translationService) : base(translationService)
        {
            this.localeLogger = Guard.Against.Null(localeLogger, nameof(localeLogger));
        }

        public override BindingBase ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null || string.IsNullOrEmpty(Key))
            {
                // A missing key yields no binding rather than an exception, unlike the
                // multiple-parameter form.
                return null;
            }


            if (!string.IsNullOrEmpty(Binding))
            {
                localeLogger.WriteWarning("Translate from binding: Text=\"{ cmf: Translation YourKey, Binding = YourBinding}\", This feature is experimental and may experience weird behaviour when locale strings update during runtime");
                // This path sets no BindingSource, so the base class's locale-change handler has
                // nothing to notify.
                return new Binding(Binding, mode: BindingMode.OneWay, converter: converter, converterParameter: this.Key);
            }

            // The subclass's accessibility flag is handed to the source.
            this.BindingSource = new LocaleBindingSource(this.translationService, this.Key, this.UseAccessibilityKey);
            return new Binding() {Source = BindingSource , Path=nameof(BindingSource.Text)};
        }
    }
}
