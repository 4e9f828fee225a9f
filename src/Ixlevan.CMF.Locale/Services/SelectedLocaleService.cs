using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: SelectedLocaleService.cs
	/// Purpose: Provides a singleton location for the selected locale, reduces the need for a singleton locale service
	/// </summary>
	public class SelectedLocaleService : ISelectedLocaleService
	{
		/// <summary>
		/// Null until InitializeAsync or LoadLocaleAsync succeeds; shared by the locale and
		/// translation services.
		/// </summary>
		public ILocale SelectedLocale { get; set; }
	}
}
