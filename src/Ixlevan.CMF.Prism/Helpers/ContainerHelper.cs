using System;
using Ixlevan.CMF.Prism.Exceptions;
using Ixlevan.CMF.Prism.Helpers.Resolvers;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;

namespace Ixlevan.CMF.Prism.Helpers
{
	/// <summary>
	/// Provides access to the Prism container, for resolving dependencies.
	/// </summary>
	public static class ContainerHelper
	{
		/// <summary>
		/// Resolves a dependency.
		/// </summary>
		/// <returns>The dependency of the given type.</returns>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		public static T Resolve<T>()
		{
			// Without a Prism application there is no container at all, so this throws instead of
			// returning a default.
			if (!(Application.Current is PrismApplicationBase app))
			{
				throw new PrismApplicationNotFoundException();
			}

			try
			{
				// Checking registration first turns an unregistered type into a warning and a
				// default value rather than a container exception.
				if (!app.Container.IsRegistered<T>())
				{
					//Type not registered.  Nothing we can do, report and return default value.
					PrismErrorReporterResolver.Resolve().ReportWarning($"Type was not registered in container: {typeof(T).Name}");
					// For reference types the default is null, so callers must null-check the
					// result.
					return default(T);
				}

				return app.Container.Resolve<T>();
			}
			catch (Exception ex)
			{
				//Something unexpected occurred when resolving the type, report and return default value.
				PrismErrorReporterResolver.Resolve().ReportError(ex, $"An exception occurred resolving dependency of type: {typeof(T).Name}");
				// Resolution failures are reported and swallowed; only the missing-application
				// case escapes as an exception.
				return default(T);
			}
		}
	}
}
