using System;
using Ixlevan.CMF.Prism.Abstractions;

namespace Ixlevan.CMF.Prism.Services
{
	/// <summary>
	/// Simple error reporter that prints to the console.
	/// </summary>
	// This is an internal class used via service registration on the container.
	class ConsoleErrorReporter : IPrismErrorReporter    //NOSONAR
	{
		/// <summary>
		/// Reports an error.
		/// </summary>
		/// <param name="exception">The exception to report.</param>
		/// <param name="message">A message describing the exception.</param>
		public void ReportError(Exception exception, string message)
		{
			// The message is written before the exception so the description reads first; the
			// exception's ToString supplies type, message and stack trace.
			Console.WriteLine(message);
			Console.WriteLine(exception);
		}

		/// <summary>
		/// Reports a warning
		/// </summary>
		/// <param name="message">The warning message.</param>
		public void ReportWarning(string message)
		{
			// Warnings carry no exception, so only the message is written.
			Console.WriteLine(message);
		}
	}
}
