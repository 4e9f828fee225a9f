/*
 * Locates translations stored as manifest resources in the configured assembly. It builds a dotted
 * name from the assembly name, an optional folder and the locale's resource name, then loads that
 * resource's text through the assembly manager. ValidateConfiguration gates name building: a
 * missing assembly name, or any file type other than JSON, yields a null name, which the base
 * class logs before returning null.
 */
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Abstractions.Enums;
using Ixlevan.CMF.Locale.Extensions;
using Ixlevan.CMF.Locale.Providers;
using Ardalis.GuardClauses;

namespace Ixlevan.CMF.Locale.Services
{
	/// <summary>
	/// File: EmbeddedResourceProvider.cs
	/// Purpose: A provider for embedded resources
	/// </summary>
	internal class EmbeddedResourceProvider : ResourceProviderBase, ITranslationResourceProvider
    {
		private readonly IAssemblyManager assemblyManager;
		/// <summary>
		/// Separator used to join the assembly name, folder and file name into one resource name.
		/// </summary>
		private const char resourceDelimiter = '.';

		internal EmbeddedResourceProvider(
			ILocaleLogger localeLogger,
			IResourceParserManager resourceParserManager,
			ILocaleServiceConfigurationService configurationService,
			IAssemblyManager assemblyManager) : base (localeLogger, resourceParserManager, configurationService)
		{
			this.assemblyManager = Guard.Against.Null(assemblyManager, nameof(assemblyManager));
		}

		protected override Task<string> GetTranslationResourceName(ILocale locale)
		{
			// Reading configuration throws when none is set, so a failed check here means either
			// no assembly name or a non-JSON file type.
			if (!(ValidateConfiguration(configuration)))
			{
				localeLogger.WriteWarning("Configuration is null, unable to get translation resource filename: assembly unknown");

				return Task.FromResult<string>(null);
			}

			var resourcePath = GetEmbeddedResourcePathForLocale(configuration, locale);

			return Task.FromResult(resourcePath);
		}

		protected override async Task<string> GetTranslationResourceStringAsync(string resourceName)
		{
			if (configuration is null)
			{
				localeLogger.WriteWarning("Configuration is null, unable to get translation resource string: assembly unknown");

				return null;
			}

			// The assembly name and the full resource name built by GetTranslationResourceName are
			// both passed through, so they must match the manifest exactly.
			return await assemblyManager.LoadResourceString(configuration.ResourceAssemblyName, resourceName);
		}

		private bool ValidateConfiguration(ILocaleServiceConfiguration configuration)
		{
			if (configuration is null)
			{
				localeLogger.WriteWarning("No configuration available, unable to load from embedded resources");

				return false;
			}

			if (configuration.ResourceAssemblyName is null)
			{
				localeLogger.WriteWarning("No assembly has been configured, unable to load from embedded resources");

				return false;
			}

			// Only JSON passes this check, even if other file types are configured elsewhere.
			if (configuration.FileExtensionType != ResourceFileType.JSON)
			{
				localeLogger.WriteWarning($"The configured file extension is not supported: {configuration.FileExtensionType}");

				return false;
			}

			return true;
		}

		private string GetEmbeddedResourceBasePath(ILocaleServiceConfiguration configuration)
		{
			// Example: assembly "App.Core" with folder "Resources" gives "App.Core.Resources"; an
			// empty or null folder gives just "App.Core", meaning resources sit at the assembly
			// root.
			return string.IsNullOrEmpty(configuration.EmbeddedResourceFolderLocation)
				? configuration.ResourceAssemblyName
				: string.Join(resourceDelimiter, configuration.ResourceAssemblyName,
					configuration.EmbeddedResourceFolderLocation);
		}

		private string GetEmbeddedResourcePathForLocale(ILocaleServiceConfiguration configuration, ILocale locale)
		{
			var resourceBasePath = GetEmbeddedResourceBasePath(configuration);
			// If this returns "en-GB.json", the earlier example yields
			// "App.Core.Resources.en-GB.json".
			var resourceName = locale.GetResourceName(configuration);

			return string.Join(resourceDelimiter, resourceBasePath, resourceName);

		}
	}
}
