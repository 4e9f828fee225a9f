namespace Ixlevan.CMF.Prism.Abstractions
{
	/// <summary>
	/// Resolves a specialized error handler for navigation failure.
	/// </summary>
	interface INavigationFailedHandlerResolver
	{
		/// <summary>
		/// Resolves the handler.
		/// </summary>
		/// <returns>The handler.</returns>
		INavigationFailedHandler Resolve();
	}
}
