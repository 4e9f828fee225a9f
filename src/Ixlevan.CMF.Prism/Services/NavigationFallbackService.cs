using System;
using System.Linq;
using System.Threading.Tasks;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Prism.Abstractions;
using Prism.Navigation;
using Xamarin.Essentials.Interfaces;

namespace Ixlevan.CMF.Prism.Services
{
	/// <summary>
	/// Provides navigation fallback for when navigation fails.
	/// </summary>
	// This is an internal class used via service registration on the container.
	class NavigationFallbackService : INavigationFallbackService    //NOSONAR
	{
		/// <summary>
		/// The main thread service.
		/// </summary>
		private readonly IMainThread mainThread;
		/// <summary>
		/// The navigation error reporter.
		/// </summary>
		private readonly IPrismErrorReporter navigationErrorReporter;
		/// <summary>
		/// Service instance which resolves navigation failed handlers, if they exist.
		/// </summary>
		private readonly INavigationFailedHandlerResolver navigationFailedHandlerResolver;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:Ixlevan.CMF.Prism.Services.NavigationFallbackService"/> class.
		/// </summary>
		/// <param name="mainThread">The main thread service.</param>
		/// <param name="navigationErrorReporter">The navigation error reporter.</param>
		/// <param name="navigationFailedHandlerResolver">Service instance which resolves navigation failed handlers, if they exist.</param>
		public NavigationFallbackService(IMainThread mainThread, IPrismErrorReporter navigationErrorReporter, INavigationFailedHandlerResolver navigationFailedHandlerResolver)
		{
			// Each dependency is checked here so a missing one fails at construction rather than
			// during a later navigation failure.
			this.mainThread = Guard.Against.Null(mainThread, nameof(mainThread));
			this.navigationErrorReporter = Guard.Against.Null(navigationErrorReporter, nameof(navigationErrorReporter));
			this.navigationFailedHandlerResolver = Guard.Against.Null(navigationFailedHandlerResolver, nameof(navigationFailedHandlerResolver));
		}

		/// <summary>
		/// Attempts to navigate to a fallback page in response to failed navigation.
		/// </summary>
		/// <returns>True if navigation to the fallback page was successful, otherwise false.</returns>
		/// <param name="failedResult">The result from a failed navigation.</param>
		/// <param name="navigationParameters">The navigation parameters, if any.</param>
		/// <param name="navigationService">The navigation service to use for re-attempted navigation.</param>
		public async Task <bool> NavigateToFallbackPage(INavigationResult failedResult, INavigationParameters navigationParameters, INavigationService navigationService)
		{
			// The resolver returns null when no handler is registered or resolution throws, so
			// null is the normal "no fallback configured" case.
			var fallback = this.navigationFailedHandlerResolver.Resolve();
			if (fallback == null)
			{
				//Nothing can be done, call error reporter
				this.navigationErrorReporter.ReportError(failedResult.Exception, "Unable to resolve INavigationFailedHandler, navigation has failed");
				// False tells the caller no recovery took place; the original failure has already
				// been reported.
				return false;
			}

			// The error page is opened with the same navigation service and parameters the failed
			// navigation used, so the handler can read the original parameters.
			var fallbackResult = await NavigateToErrorPage(fallback, navigationService, navigationParameters);

			// Both exceptions are wrapped together so the reporter sees why the original
			// navigation failed and why the fallback failed; a result that carries no exception
			// adds none, as the aggregate takes no null entries.
			if (!fallbackResult.Success)
			{
				//Fallback failed, call error reporter
				var ex = new AggregateException(new[] { failedResult.Exception, fallbackResult.Exception }.Where(e => e != null));
				this.navigationErrorReporter.ReportError(ex, "Navigation & fallback navigation failed, no navigation will be performed");
				return false;
			}
			else
			{
				//Fallback navigation successful (not nec. what we want to navigate to, but call error labelled for that page anyway)
				this.navigationErrorReporter.ReportError(failedResult.Exception, "An exception occurred during navigation but the fallback page was resolved");

				//Indicate to the caller that a navigation recovery action has been performed
				return true;
			}
		}

		/// <summary>
		/// Navigates to an error page, ensuring that it is called on the main thread as required.
		/// </summary>
		/// <returns>INavigationResult for the error page navigation.</returns>
		/// <param name="fallbackHandler">The fallback handler to use for navigation.</param>
		/// <param name="navigationService">The navigation service to use for re-attempted navigation.</param>
		/// <param name="navigationParameters">The navigation parameters, if any.</param>
		private async Task<INavigationResult> NavigateToErrorPage(INavigationFailedHandler fallbackHandler, INavigationService navigationService, INavigationParameters navigationParameters)
		{
			// Calling straight through when already on the main thread avoids queueing work behind
			// itself on the UI dispatcher.
			if (mainThread.IsMainThread)
			{
				return await fallbackHandler.NavigateToErrorPage(navigationService, navigationParameters);
			}
			else
			{
				// The handler's task is awaited inside the main-thread invocation, so the page
				// change itself runs on the UI thread.
				return await mainThread.InvokeOnMainThreadAsync(() => fallbackHandler.NavigateToErrorPage(navigationService, navigationParameters));
			}
		}
	}
}
