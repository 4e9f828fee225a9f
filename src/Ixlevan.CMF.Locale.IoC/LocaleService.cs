using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.IoC
{
	/// <summary>
	/// Helper class for construction of the LocaleService
	/// </summary>
	public static class LocaleService
	{
		/// <summary>
		/// Registers LocaleService with no provider preference.
		/// </summary>
		public static void RegisterLocaleService()
		{
			// With both arguments null nothing is registered, so the locator keeps whatever
			// providers it already has.
			RegisterTranslationProviders(null, null); 
		}

		/// <summary>
		/// Registers LocaleService with the specified preferred translation resource provider.
		/// </summary>
		/// <param name="preferredProvider">The preferred provider.</param>
		public static void RegisterLocaleService(ITranslationResourceProvider preferredProvider)
		{
			// Passing null for the fallback leaves the current fallback provider in place.
			RegisterTranslationProviders(preferredProvider, null);
		}

		/// <summary>
		/// Registers the LocaleService with the specified preferred and custom fallback translation resource provider.
		/// </summary>
		/// <param name="preferredProvider">The preferred provider.</param>
		/// <param name="customFallbackProvider">The custom fallback provider.</param>
		public static void RegisterLocaleService(ITranslationResourceProvider preferredProvider, ITranslationResourceProvider customFallbackProvider)
		{
			RegisterTranslationProviders(preferredProvider, customFallbackProvider);
		}

		/// <summary>
		/// Null for either provider means "leave unchanged", not "clear": a null argument skips
		/// that setter, so an earlier registration stays in effect. The fallback is set before the
		/// preferred provider.
		/// </summary>
		internal static void RegisterTranslationProviders(ITranslationResourceProvider preferredProvider, ITranslationResourceProvider customFallbackProvider)
		{
			if (customFallbackProvider != null)
			{
				TranslationResourceLocator.SetFallbackProvider(customFallbackProvider);
			}

			if (preferredProvider != null)
			{
				TranslationResourceLocator.SetPreferredProvider(preferredProvider);
			}
		}
	}
}
