using System;
using System.Threading.Tasks;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Prism.Abstractions;
using Prism.Navigation;
using Xamarin.Essentials.Interfaces;

namespace Ixlevan.CMF.Prism.Services
{
	/// <summary>
	/// Service for handling navigation on the main thread.
	/// </summary>
	/// <remarks>
	/// <para>NOTE: This is a singleton service, and it must exist to provide its services.</para>
	/// </remarks>
	// This is an internal class used via service registration on the container.
	class NavigationServiceWorkerImplementation : INavigationServiceWorker       //NOSONAR
	{
		/// <summary>
		/// The main thread service.
		/// </summary>
		readonly IMainThread mainThread;
		/// <summary>
		/// Service providing navigation fallback behaviour.
		/// </summary>
		readonly INavigationFallbackService navigationFallbackService;

		/// <summary>
		/// Initializes a new instance of the <see cref="NavigationServiceWorkerImplementation"/> class.
		/// </summary>
		/// <param name="mainThread">Provides access to calling actions on the application's main thread.</param>
		/// <param name="navigationFallbackService">Service providing navigation fallback behaviour.</param>
		public NavigationServiceWorkerImplementation(IMainThread mainThread, INavigationFallbackService navigationFallbackService)
		{
			this.mainThread = Guard.Against.Null(mainThread, nameof(mainThread));
			this.navigationFallbackService = Guard.Against.Null(navigationFallbackService, nameof(navigationFallbackService));
		}

		/// <summary>
		/// Navigates on the main thread.
		/// </summary>
		/// <returns>The navigation result, on the main thread.</returns>
		/// <param name="navigationService">The Prism Navigation service instance to use.</param>
		/// <param name="action">Action to execute navigation via INavigationService</param>
		/// <param name="navigationParameters">Navigation parameters which may contain fallback directions</param>
		public async Task<bool> NavigateOnMainThread(INavigationService navigationService, Func<Task<INavigationResult>> action, INavigationParameters navigationParameters)
		{
			INavigationResult result;
			// Navigation must touch UI objects, so off-thread callers are marshalled; on-thread
			// callers run directly to avoid a needless dispatch.
			if (mainThread.IsMainThread)
			{
				result = await action();
			}
			else
			{
				result = await mainThread.InvokeOnMainThreadAsync(action);
			}

			// The result is examined after returning from the main thread; only the fallback step
			// itself re-enters the main thread.
			return await HandleNavigationResult(navigationService, result, navigationParameters);
		}

		/// <summary>
		/// If navigation fails, try to navigate to an error page.
		/// </summary>
		/// <returns>True if navigation successfully fell back to an error page.</returns>
		/// <param name="navigationService">The Prism Navigation service instance to use.</param>
		/// <param name="navigationResult">Result of the navigation operation.</param>
		/// <param name="navigationParameters">Parameters that can be supplied as necessary to the fallback service.</param>
		async Task<bool> HandleNavigationResult(INavigationService navigationService, INavigationResult navigationResult, INavigationParameters navigationParameters)
		{
			// A null result, for example from a navigation delegate that returns no result, counts
			// as failure with no fallback attempted and nothing reported.
			if (navigationResult == null)
			{
				return false;
			}

			if (navigationResult.Success)
			{
				// True means the requested navigation itself succeeded.
				return true;
			}

			// From here, true means only that the error page was shown, not that the requested
			// page was reached.
			return await this.navigationFallbackService.NavigateToFallbackPage(navigationResult, navigationParameters, navigationService);
		}
	}
}
