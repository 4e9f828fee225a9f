using Ixlevan.CMF.Locale.Services;

namespace Ixlevan.CMF.Locale.Extensions
{
    public static class StringExtension
    {
        /// <summary>
        ///     Translates the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public static string Translate(this string key)
        {
            // Depends on TranslationService.Instance being available when this is first used.
            return TranslationService.Instance.Translate(key);
        }

        /// <summary>
        ///     Translates the specified key and replaces formatting tokens
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        public static string Translate(this string key, params object[] args)
        {
            return TranslationService.Instance.Translate(key, args);
        }
    }
}
