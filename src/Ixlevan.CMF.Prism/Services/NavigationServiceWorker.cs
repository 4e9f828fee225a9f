using System;
using System.ComponentModel;
using Ixlevan.CMF.Prism.Abstractions;
using Ixlevan.CMF.Prism.Helpers;
using Ixlevan.CMF.Prism.Helpers.Resolvers;

namespace Ixlevan.CMF.Prism.Services
{
	/// <summary>
	/// Provides the single instance of <see cref="INavigationServiceWorker"/>.
	/// </summary>
	class NavigationServiceWorker
	{
		/// <summary>
		/// The current instance of <see cref="INavigationServiceWorker"/>.
		/// </summary>
		/// <value>An instance of <see cref="INavigationServiceWorker"/>.</value>
		/// <remarks>
		/// <para>When provided, indicates to the main thread that a main thread call should be performed or not.</para>
		/// <para>The instance is created on demand, the first time this property is accessed, with the instance persisting for the
		/// remainder of the application lifecycle.</para>
		/// </remarks>
		public static INavigationServiceWorker Instance => customInstance ?? navigationServiceWorker.Value;
		/// <summary>
		/// Lazy initialization of the INavigationServiceWorker instance.
		/// </summary>
		static readonly Lazy<INavigationServiceWorker> navigationServiceWorker = new Lazy<INavigationServiceWorker>(NavigationServiceWorkerFactory, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
		/// <summary>
		/// When set, this overrides the lazily built worker; the lazy instance is still built if
		/// read after the override is cleared.
		/// </summary>
		static INavigationServiceWorker customInstance;
		/// <summary>
		/// Supports unit testing.
		/// </summary>
		/// <param name="instance">Instance.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetInstance(INavigationServiceWorker instance) => customInstance = instance;

		/// <summary>
		/// Creates the navigation service worker instance.
		/// </summary>
		/// <returns>A <see cref="NavigationServiceWorkerImplementation"/> instance.</returns>
		static INavigationServiceWorker NavigationServiceWorkerFactory()
		{
			// The main thread service is resolved once here and shared by the worker and the
			// fallback service, so both test the same thread.
			var mainThread = MainThreadHelper.Instance;
			var navigationFailedHandlerResolver = new NavigationFailedHandlerResolver();
			// The reporter is captured at creation; a reporter registered in the container later
			// is not seen by this worker.
			var navigationErrorReporter = PrismErrorReporterResolver.Resolve();
			var navigationFallbackService = new NavigationFallbackService(mainThread, navigationErrorReporter, navigationFailedHandlerResolver);
			// Because the Lazy uses ExecutionAndPublication, this factory runs at most once even
			// if several threads navigate at the same moment.
			return new NavigationServiceWorkerImplementation(mainThread, navigationFallbackService);
		}
	}
}
