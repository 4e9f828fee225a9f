using System;
using System.ComponentModel;
using Ixlevan.CMF.Prism.Abstractions;
using Ixlevan.CMF.Prism.Services;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace Ixlevan.CMF.Prism.Helpers.Resolvers
{
	/// <summary>
	/// Resolves an implementation of <see cref="IPrismErrorReporter"/>.
	/// </summary>
	static class PrismErrorReporterResolver
	{
		/// <summary>
		/// When set, this replaces container lookup entirely, which lets tests capture reports.
		/// </summary>
		static IPrismErrorReporter customInstance;

		/// <summary>
		/// Resolves the default <see cref="IPrismErrorReporter"/> implementation.
		/// </summary>
		/// <returns>The error reporter.</returns>
		public static IPrismErrorReporter Resolve()
		{
			if(customInstance != null)
			{
				return customInstance;
			}

			// The container cannot be reached here, so console output is used; unlike
			// ContainerHelper this never throws for a missing application.
			if (!(Application.Current is PrismApplicationBase app))
			{
				// A new console reporter is made on every call; it holds no state, so separate
				// instances behave identically.
				return new ConsoleErrorReporter();
			}

			try
			{
				if (!app.Container.IsRegistered<IPrismErrorReporter>())
				{
					//ErrorReporter not registered.  Use console implementation as a default.
					return new ConsoleErrorReporter();
				}

				// The reporter is resolved on each call, so the container's registered lifetime
				// decides whether instances are shared.
				return app.Container.Resolve<IPrismErrorReporter>();
			}
			catch(Exception ex)
			{
				//We can't easily enforce DI container registration in the Prism framework.  
				//If we are not able to resolve the code from the container, we should report the error and use the fallback implementation.
				var reporter = new ConsoleErrorReporter();

				// The failure is reported through the console reporter itself, since the
				// container's reporter is the thing that could not be obtained.
				reporter.ReportError(ex, $"An exception occurred resolving dependency of type: {typeof(IPrismErrorReporter).Name}");
				return reporter;
			}
		}

		/// <summary>
		/// Supports unit testing.
		/// </summary>
		/// <param name="instance">Instance.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetInstance(IPrismErrorReporter instance) => customInstance = instance;
	}
}
