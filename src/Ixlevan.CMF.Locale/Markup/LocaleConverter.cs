/*
 * One-way value converter that translates the converter parameter as a key, formatting it with the
 * bound value as the only argument. With no key, the bound value passes through unchanged, and
 * converting back is unsupported.
 */
using System;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Services;
using Xamarin.Forms;

namespace Ixlevan.CMF.Locale.Markup
{
    public class LocaleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(parameter is string key && !string.IsNullOrEmpty(key))
            {
                return key.Translate(new object[] { value });
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
