using System;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Models;

namespace Example
{
    /// <summary>
    /// An app's start: the locale service loads the texts embedded in this assembly, then the app
    /// switches to French.
    /// </summary>
    public static class Program
    {
        public static async Task Main()
        {
            await LocaleService.Instance.InitializeAsync(new LocaleServiceConfiguration(typeof(Program).Assembly));
            Print();

            await LocaleService.Instance.LoadLocaleAsync(AppLocale.frFR);
            Print();
        }

        private static void Print()
        {
            Console.WriteLine("Welcome".Translate());
            Console.WriteLine(TranslationService.Instance.Translate("Greeting", new object[] { "Ada" }));
            Console.WriteLine(TranslationService.Instance.TranslateAccessibility("Settings"));
        }
    }
}
