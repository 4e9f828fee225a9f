/*
 * Logs at information, warning and error levels; each error carries its exception alongside the
 * message.
 */
using System;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface ILocaleLogger
    {
        void WriteInformation(string message);

        void WriteWarning(string message);

        void WriteError(Exception exception, string message);
    }
}
