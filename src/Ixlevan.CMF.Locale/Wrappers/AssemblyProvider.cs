using Ixlevan.CMF.Locale.Abstractions;
using System.IO;
using System.Reflection;

namespace Ixlevan.CMF.Locale.Wrappers
{
	/// <summary>
	/// File: AssemblyProvider.cs
	/// Purpose: Wraps static Assembly methods, allowing for better mocking in tests
	/// </summary>
	internal class AssemblyProvider : IAssemblyProvider
	{
		/// <summary>
		/// Exists so assembly reflection can be replaced with a mock in tests.
		/// </summary>
		public string[] GetManifestResourceNames(Assembly assembly) => assembly.GetManifestResourceNames();

		public Stream GetManifestResourceStream(Assembly assembly, string resourceName)
			=> assembly.GetManifestResourceStream(resourceName);

		/// <summary>
		/// Loads by assembly name, so the configured resource assembly name must resolve through
		/// Assembly.Load.
		/// </summary>
		public Assembly Load(string assemblyName) => Assembly.Load(assemblyName);
	}
}
