/*
 * Holds the service name string that is shared within this assembly.
 */
namespace Ixlevan.CMF.Locale
{
    internal static class LocaleConstants
    {
        public const string ServiceName = "Ixlevan.CMF.Locale";
    }
}
