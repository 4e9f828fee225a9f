/*
 * Holds the two translation providers: a fallback, required at construction and never null, and a
 * preferred one, which stays null until SetPreferredResourceProvider is called through
 * ISetTranslationProvider.
 */
using Ixlevan.CMF.Locale.Abstractions;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: TranslationResourceLocatorImplementation.cs
	/// Purpose: Internal implementation of ITranslationResourceLocator
	/// </summary>
	public class TranslationResourceLocatorImplementation : LocaleBase, ITranslationResourceLocator, ISetTranslationProvider
	{
		private ITranslationResourceProvider preferredResourceProvider;
		private ITranslationResourceProvider fallbackResourceProvider;

		public TranslationResourceLocatorImplementation(ILocaleLogger localeLogger, ITranslationResourceProvider fallbackResourceProvider) : base(localeLogger)
			=> this.fallbackResourceProvider = Guard.Against.Null(fallbackResourceProvider, nameof(fallbackResourceProvider));

		public ITranslationResourceProvider GetFallbackResourceProvider() => fallbackResourceProvider;

		/// <summary>
		/// Callers must handle null when no preferred provider has been set.
		/// </summary>
		public ITranslationResourceProvider GetPreferedResourceProvider() => preferredResourceProvider;

		/// <summary>
		/// Null is rejected, so once set, the preferred provider can be replaced but not cleared.
		/// </summary>
		public void SetPreferredResourceProvider(ITranslationResourceProvider translationResourceProvider) =>
			preferredResourceProvider = Guard.Against.Null(translationResourceProvider, nameof(translationResourceProvider));
	}
}
