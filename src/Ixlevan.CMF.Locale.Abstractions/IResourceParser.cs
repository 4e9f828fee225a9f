/*
 * Parses the text of a resource into a dictionary from string keys to string values.
 */
using System.Collections.Generic;

namespace Ixlevan.CMF.Locale.Abstractions
{
    internal interface IResourceParser
    {
        Dictionary<string, string> ParseResourceString(string resourceString);
    }
}
