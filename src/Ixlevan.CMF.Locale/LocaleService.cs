using System;
using System.ComponentModel;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Singleton;

namespace Ixlevan.CMF.Locale
{
	/// <summary>
	/// File: LocaleService.cs
	/// Purpose: Static class to provide single instance of LocaleService
	/// </summary>
	public class LocaleService
	{
		/// <summary>
		/// Instantiates Locale Service instance factory
		/// </summary>
		private static readonly Lazy<ILocaleService> LocaleServiceFactory = new Lazy<ILocaleService>(() =>
			{
				// Shares the same lazy pair as TranslationService, so both services come from one
				// factory run and share one selected locale.
				var (localeService, _) = LibraryServiceSingleton.LibraryLazy.Value;
				return localeService;
			}, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

		/// <summary>
		/// When set, this replaces the lazy instance for every later read of Instance; setting it
		/// back to null returns to the factory value.
		/// </summary>
		private static ILocaleService customService;

		/// <summary>
		/// A singleton instance of ILocaleService
		/// </summary>
		public static ILocaleService Instance =>
			customService is null ? LocaleServiceFactory.Value : customService;

		/// <summary>
		/// Allows you to override the default singleton implementation of ILocaleService. 
		/// </summary>
		/// <param name="instance">Your custom implementation of ILocaleService</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetInstance(ILocaleService instance) => customService = instance;
	}
}
