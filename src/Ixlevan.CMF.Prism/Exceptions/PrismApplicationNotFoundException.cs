using System;
namespace Ixlevan.CMF.Prism.Exceptions
{
	/// <summary>
	/// Thrown when the Prism core Xamarin.Forms.Application instance cannot be found, meaning that we cannot access the DI container to resolve dependencies.
	/// </summary>
	public class PrismApplicationNotFoundException : Exception
	{
		/// <summary>
		/// The message is fixed; this exception is thrown when Application.Current is not a
		/// PrismApplicationBase.
		/// </summary>
		public PrismApplicationNotFoundException() : base("Could not find PrismApplicationBase in assembly")
		{
		}
	}
}
