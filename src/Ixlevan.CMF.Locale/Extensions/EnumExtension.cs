using System;

namespace Ixlevan.CMF.Locale.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Breaks down an enum to a lower-case string
        /// </summary>
        /// <param name="value">The <see cref="Enum"/> to convert.</param>
        /// <returns></returns>
        public static string ToLowerString(this Enum value) => value.ToString().ToLower();
    }
}
