/*
 * Resource parser for the resx format; every ParseResourceString call throws
 * NotSupportedException, whatever the input.
 */
using System;
using System.Collections.Generic;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Parsers
{
    internal class ResxResourceParser : IResourceParser
    {
        internal ResxResourceParser()
        {
        }

        public Dictionary<string, string> ParseResourceString(string resourceString)
        {
            throw new NotSupportedException();
        }
    }
}
