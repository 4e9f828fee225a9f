using System.Threading.Tasks;
using Prism.Navigation;

namespace Ixlevan.CMF.Prism.Abstractions
{
	/// <summary>
	/// Defines a method for performing fallback navigation navigation failures.
	/// </summary>
	/// <remarks>
	/// <para>Clients may implement fallback navigation behavior by supplying a class that implements <see cref="INavigationFailedHandler"/>.  Registration
	/// of that class is up to the client, it must be registered as <see cref="INavigationFailedHandler"/>.</para>  
	/// <para>For example: <c>container.Register&lt;INavigationFailedHandler, ErrorFallbackPageService&gt;();</c></para>
	/// <para>If no implementation of <see cref="INavigationFailedHandler"/> is found in the container, the navigation failure is reported and no fallback navigation is performed.</para>
	/// </remarks>
	public interface INavigationFailedHandler
	{
		/// <summary>
		/// Activities required to navigate to an error page.  
		/// </summary>
		/// <remarks>
		/// <para>This is up to the client, but may be necessary to inform the user of problems that might otherwise be ignored for the PageModel's lifecycle.</para>
		/// </remarks>
		/// <returns>The error page task.  When awaited, it will return the result of the navigation to the error page (<see cref="INavigationResult"/>)</returns>
		/// <param name="navigationParameters">The navigation parameters that were provided to the failed navigation operation.</param>
		/// <param name="navigationService">The navigation service that can be used to attempt again to navigation </param>
		Task<INavigationResult> NavigateToErrorPage(INavigationService navigationService, INavigationParameters navigationParameters);
	}
}
