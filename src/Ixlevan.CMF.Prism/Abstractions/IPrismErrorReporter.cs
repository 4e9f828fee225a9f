using System;

namespace Ixlevan.CMF.Prism.Abstractions
{
	/// <summary>
	/// Defines methods for reporting errors.
	/// </summary>
	/// <remarks>
	/// <para>Clients may implement error reporting behavior by supplying a class that implements <see cref="IPrismErrorReporter"/>.  Registration
	/// of that class is up to the client, it must be registered as <see cref="IPrismErrorReporter"/>.</para>  
	/// <para>For example: <c>container.Register&lt;IPrismErrorReporter, MyErrorReportingService&gt;();</c></para>
	/// <para>If no implementation of <see cref="IPrismErrorReporter"/> is found in the container, then a simple console-based
	/// implementation will be used.</para>
	/// </remarks>
	public interface IPrismErrorReporter
	{
		/// <summary>
		/// Reports a warning
		/// </summary>
		/// <param name="message">Warning.</param>
		void ReportWarning(string message);

		/// <summary>
		/// Reports an error.
		/// </summary>
		/// <param name="exception">The exception that occurred.</param>
		/// <param name="message">A message.</param>
		void ReportError(Exception exception, string message);
    }
}
