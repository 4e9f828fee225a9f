/*
 * Supplies the current UTC time through an interface so that the clock can be substituted.
 */
using System;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface IDateTime
    {
        DateTime UtcNow { get; }
    }
}
