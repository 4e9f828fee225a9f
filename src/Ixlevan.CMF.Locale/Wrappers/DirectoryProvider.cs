using System.IO;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Wrappers
{
	/// <summary>
	/// File: DirectoryProvider.cs
	/// Purpose: Wraps static Directory methods, allowing for better mocking in tests
	/// </summary>
    public class DirectoryProvider : IDirectory
    {
		/// <summary>
		/// Creates the folder if it is missing and does nothing if it already exists.
		/// </summary>
		public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);

		/// <summary>
		/// Returns full file paths, not bare names.
		/// </summary>
		public string[] GetFiles(string path) => Directory.GetFiles(path);
	}
}
