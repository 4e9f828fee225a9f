using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: TranslationServiceConfigurationService.cs
	/// Purpose: Service to provide locale service configuration object.
	/// </summary>	
	public class TranslationServiceConfigurationService : ILocaleServiceConfigurationService
	{
		/// <summary>
		/// Null until InitializeAsync sets it. Providers read it on each access, so later changes
		/// take effect right away.
		/// </summary>
		public ILocaleServiceConfiguration Configuration { get; set; }
	}
}
