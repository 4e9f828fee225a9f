using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Singleton;
using System;
using System.ComponentModel;

namespace Ixlevan.CMF.Locale
{
	/// <summary>
	/// File: TranslationService.cs
	/// Purpose: Static class to provide single instance of TranslationService
	/// </summary>
	public class TranslationService
	{
		/// <summary>
		/// Instantiates Translation Service instance factory
		/// </summary>
		private static readonly Lazy<ITranslationService> TranslationServiceFactory = new Lazy<ITranslationService>(
			() =>
			{
				// Reads the second item of the pair built for LocaleService, so both services are
				// created together on first use of either.
				var (_, translationService) = LibraryServiceSingleton.LibraryLazy.Value;
				return translationService;
			}, System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);

		/// <summary>
		/// When set, this replaces the lazy instance for every later read of Instance.
		/// </summary>
		private static ITranslationService customService;

		/// <summary>
		/// A singleton instance of ITranslationService
		/// </summary>
		public static ITranslationService Instance =>
			customService is null ? TranslationServiceFactory.Value : customService;

		/// <summary>
		/// Allows you to override the default singleton implementation of ITranslationService. 
		/// </summary>
		/// <param name="instance">Your custom implementation of ITranslationService</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static void SetInstance(ITranslationService instance) => customService = instance;
	}
}
