/*
 * Reads an embedded resource from a named assembly as text. LoadResourceString is the public entry
 * point and turns any failure into a logged error and a null result. LoadStringFromResource does
 * the work in order: it checks both names, loads the assembly through the injected provider, finds
 * the resource name, opens its stream and reads it to the end. All assembly access goes through
 * IAssemblyProvider, so these steps use no reflection directly here.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ardalis.GuardClauses;
using Ixlevan.CMF.Locale.Abstractions;
using Ixlevan.CMF.Locale.Extensions;

namespace Ixlevan.CMF.Locale.Managers
{
    internal class AssemblyManager : LocaleBase, IAssemblyManager
    {
        private readonly IAssemblyProvider assemblyProvider;

        public AssemblyManager(ILocaleLogger localeLogger, IAssemblyProvider assemblyProvider) : base(localeLogger)
        {
            this.assemblyProvider = Guard.Against.Null(assemblyProvider, nameof(assemblyProvider));
        }

        /// <summary>
        /// Callers must treat null as failure. Empty names, an unloadable assembly, a missing
        /// resource and read errors all end up in this catch.
        /// </summary>
        public async Task<string> LoadResourceString(string assemblyName, string resourceName) 
        {
            try
            {
                return await LoadStringFromResource(assemblyName, resourceName);
            }
            catch(Exception ex)
            {
                this.localeLogger.WriteError(ex, $"An exception occured loading resource '{resourceName}' from assembly '{assemblyName}'");
                return null;
            }
        }

        private async Task<string> LoadStringFromResource(string assemblyName, string resourceName)
        {
            assemblyName = Guard.Against.NullOrEmpty(assemblyName, nameof(assemblyName));
            resourceName = Guard.Against.NullOrEmpty(resourceName, nameof(resourceName));

            var assembly = assemblyProvider.Load(assemblyName);
            if(assembly == null)
            {
                throw new NullReferenceException($"Unable to load assembly: {assemblyName}");
            }

            // Matching ignores case, so asking for "locales.en.json" finds "Locales.en.json"; the
            // stored spelling is what opens the stream below.
            var manifestResourceName = assemblyProvider.GetManifestResourceNames(assembly).FirstOrDefault(r => r.Equals(resourceName, StringComparison.OrdinalIgnoreCase));
            if(manifestResourceName == null)
            {
                throw new NullReferenceException($"No resource found in assembly ({assemblyName}) with name: {resourceName}");
            }

            var stream = assemblyProvider.GetManifestResourceStream(assembly, manifestResourceName);
            if(stream == null)
            {
                throw new NullReferenceException($"Assembly resource stream was null: {manifestResourceName}");
            }

            // Disposing the reader also closes the resource stream.
            using (var streamReader = new StreamReader(stream))
            {
                return await streamReader.ReadToEndAsync();
            }
        }
    }
}
