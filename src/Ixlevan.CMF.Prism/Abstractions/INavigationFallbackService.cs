using System.Threading.Tasks;
using Prism.Navigation;

namespace Ixlevan.CMF.Prism.Abstractions
{
	/// <summary>
	/// Provides navigation fallback for when navigation fails.
	/// </summary>
	interface INavigationFallbackService
	{
		/// <summary>
		/// Attempts to navigate to a fallback page in response to failed navigation.
		/// </summary>
		/// <returns>True if navigation to the fallback page was successful, otherwise false.</returns>
		/// <param name="failedResult">The result from a failed navigation.</param>
		/// <param name="navigationParameters">The navigation parameters, if any.</param>
		/// <param name="navigationService">The navigation service to use for re-attempted navigation.</param>
		Task<bool> NavigateToFallbackPage(INavigationResult failedResult, INavigationParameters navigationParameters, INavigationService navigationService);
	}
}
