/*
 * Exception whose message quotes the culture code that was rejected as invalid.
 */
namespace Ixlevan.CMF.Locale.Exceptions
{
    public class InvalidCultureException : CMFLocaleException
    {
        public InvalidCultureException(string cultureCode) : base($"Culture code was invalid: '{cultureCode}'")
        {
        }
    }
}
