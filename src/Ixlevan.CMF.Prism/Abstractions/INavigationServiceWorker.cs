using System;
using System.Threading.Tasks;
using Prism.Navigation;

namespace Ixlevan.CMF.Prism.Abstractions
{
	/// <summary>
	/// Defines methods for handling navigation on the main thread.
	/// </summary>
	interface INavigationServiceWorker
	{
		/// <summary>
		/// Navigates on the main thread.
		/// </summary>
		/// <returns>The navigation result, on the main thread.</returns>
		/// <param name="navigationService">The Prism Navigation service instance to use.</param>
		/// <param name="action">Action to execute navigation via INavigationService</param>
		/// <param name="navigationParameters">Navigation parameters passed for the navigation operation.</param>
		Task<bool> NavigateOnMainThread(INavigationService navigationService, Func<Task<INavigationResult>> action, INavigationParameters navigationParameters);
	}
}
