using System;
using Ixlevan.CMF.Locale.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Ixlevan.CMF.Locale.Logging
{
    /// <inheritdoc />
    /// <seealso cref="Ixlevan.CMF.Locale.Abstractions.ILocaleLogger" />
    internal class LocaleLoggerImplementation : ILocaleLogger
    {
        private const string AssemblyName = "Ixlevan.CMF.Locale";

        /// <summary>
        ///     Write an error message to the logging framework.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="message">The message.</param>
        public void WriteError(Exception exception, string message)
        {
            WriteToForms(message, LogLevel.Error);

            if (exception != null)
            {
                WriteToForms(exception.ToString(), LogLevel.Error);
            }
        }

        /// <summary>
        ///     Write an informational message to the logging framework.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteInformation(string message)
        {
            WriteToConsole(message, LogLevel.Info);
        }

        /// <summary>
        ///     Write a warning message to the logging framework.
        /// </summary>
        /// <param name="message">The message.</param>
        public void WriteWarning(string message)
        {
            WriteToForms(message, LogLevel.Warning);
        }

        private void WriteToConsole(string message, LogLevel logLevel)
        {
            // Example of the output: "[Ixlevan.CMF.Locale][INFO] Updating translations from
            // configured providers".
            var formattedMessage = $"[{AssemblyName}]" + $"[{logLevel.ToString().ToUpper()}] " + message;
            Console.WriteLine(formattedMessage);
        }

        /// <summary>
        /// Every level goes through Xamarin.Forms Log.Warning. The real level appears only as a
        /// text tag inside the message.
        /// </summary>
        private void WriteToForms(string message, LogLevel logLevel)
        {
            // The level tag is upper-cased, so Error appears as "[ERROR]".
            Log.Warning(AssemblyName, $"[{logLevel.ToString().ToUpper()}] {message}");
        }

        internal enum LogLevel
        {
            Info,
            Warning,
            Error
        }
    }
}
