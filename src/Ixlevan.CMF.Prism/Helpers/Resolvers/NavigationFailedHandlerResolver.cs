using Ixlevan.CMF.Prism.Abstractions;

namespace Ixlevan.CMF.Prism.Helpers.Resolvers
{
	/// <summary>
	/// Resolves an implementation of <see cref="INavigationFailedHandler"/>.
	/// </summary>
	// This is an internal class used via service registration on the container.
	class NavigationFailedHandlerResolver : INavigationFailedHandlerResolver      //NOSONAR  
    {
		/// <summary>
		/// Resolves an instance of INavigationFailedHandler.
		/// </summary>
		/// <returns>The navigation failed handler instance, or null if none is registered.</returns>
		internal static INavigationFailedHandler ResolveHandler()
		{
			// ContainerHelper throws when no Prism application exists; that exception is swallowed
			// here so the caller sees null.
			try
			{
				return ContainerHelper.Resolve<INavigationFailedHandler>();
			}
			catch
			{
				//Nothing can be done, container has not been configured properly
				return null;
			}
		}

		/// <summary>
		/// Resolves an instance of INavigationFailedHandler.
		/// </summary>
		/// <returns>The navigation failed handler instance, or null if none is registered.</returns>
		public INavigationFailedHandler Resolve()
		{
			// The instance method wraps the static one so the resolver can be supplied through the
			// interface and replaced in tests.
			return ResolveHandler();
		}
	}
}
