using System;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Parsers;

namespace Ixlevan.CMF.Locale.Extensions
{
    internal static class GuardClauseExtensions
    {
        /// <summary>
        ///     Will throw should input be null or of a different implementation than
        ///     <see cref="JsonResourceParser" />
        /// </summary>
        /// <param name="guardClause"></param>
        /// <param name="input"></param>
        /// <param name="parameterName"></param>
        /// <returns>
        ///     The <paramref name="input" /> as an instance of <see cref="JsonResourceParser" />.  If
        ///     <paramref name="input" /> was null then a
        ///     <see cref="ArgumentNullException" /> will be thrown, and an <see cref="ArgumentException" /> if the input is not an
        ///     instance of <see cref="JsonResourceParser" />.
        /// </returns>
        internal static IResourceParser NullOrNotJsonParser(this IGuardClause guardClause,
                                                            IResourceParser input,
                                                            string parameterName)
        {
            // This Guard call reports the name "input" rather than parameterName. parameterName is
            // not used in this method.
            input = Guard.Against.Null(input, nameof(input));
            // This is an exact type check through "is", so subclasses of JsonResourceParser also
            // pass.
            if (input is JsonResourceParser jrp)
            {
                return jrp;
            }

            throw new ArgumentException($"Input was not of type JsonResourceParser, instead was of type: {input.GetType().Name}");
        }
    }
}
