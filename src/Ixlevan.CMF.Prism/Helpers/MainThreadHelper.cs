using System;
using System.ComponentModel;
using Ixlevan.CMF.Prism.Helpers.Resolvers;
using Xamarin.Essentials.Implementation;
using Xamarin.Essentials.Interfaces;

namespace Ixlevan.CMF.Prism.Helpers
{
	/// <summary>
	/// Permits helper methods to correctly execute main thread code.
	/// </summary>
	static class MainThreadHelper
	{
		/// <summary>
		/// Lazy initialization of the mainThread instance.
		/// </summary>
		static Lazy<IMainThread> mainThread = new Lazy<IMainThread>(MainThreadFactory);

		/// <summary>
		/// The current instance of <see cref="IMainThread"/>.
		/// </summary>
		/// <value>An instance of <see cref="IMainThread"/>.</value>
		/// <remarks>
		/// <para>When provided, indicates to the main thread that a main thread call should be performed or not.</para>
		/// <para>The instance is created on demand, the first time this property is accessed, with the instance persisting for the
		/// remainder of the application lifecycle.</para>
		/// </remarks>
		public static IMainThread Instance => customInstance ?? mainThread.Value;

		/// <summary>
		/// The custom IMainThread instance, if supplied.
		/// </summary>
		static IMainThread customInstance;
		/// <summary>
		/// Supports unit testing.
		/// </summary>
		/// <param name="instance">Instance.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetInstance(IMainThread instance) => customInstance = instance;

		/// <summary>
		/// Resets the lazy.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		static internal void ResetLazy()
		{
			// A fresh Lazy lets tests rerun the factory after changing container registrations; a
			// value created earlier is discarded.
			mainThread = null;
			mainThread = new Lazy<IMainThread>(MainThreadFactory);
		}

		/// <summary>
		/// MainThread instance resolver.
		/// </summary>
		/// <returns>MainThread instance.</returns>
		static IMainThread MainThreadFactory()
		{
			try
			{
				// This throws when no Prism application exists and returns null when the type is
				// unregistered; both paths end in the catch below.
				var mt = ContainerHelper.Resolve<IMainThread>();
				if(mt == null)
				{
					// Null is converted into an exception so that the single catch block handles
					// both failure paths.
					throw new NullReferenceException(nameof(mainThread));
				}
				return mt;
			}
			catch (Exception ex)
			{
				//We can't easily enforce DI container registration in the Prism framework.
				//If we are not able to resolve the type from the container, we should report the error and use the direct implementation.

				PrismErrorReporterResolver.Resolve().ReportError(ex, $"An exception occurred resolving {nameof(IMainThread)}");
				// The direct implementation keeps main-thread checks working without any container
				// registration.
				return new MainThreadImplementation();
			}
		}
	}
}
