using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Ixlevan.CMF.Locale.Abstractions;

namespace Ixlevan.CMF.Locale.Wrappers
{
	/// <summary>
	/// File: FileProvider.cs
	/// Purpose: Wraps static File methods, allowing for better mocking in tests
	/// </summary>
	public class FileProvider : IFile
	{
        /// <summary>
        /// Thin pass-through to File so tests can replace file access.
        /// </summary>
        public bool Exists(string path) => File.Exists(path);

		public string ReadAllText(string path) => File.ReadAllText(path);

		public async Task<string> ReadAsTextAsync(string filePath) => await File.ReadAllTextAsync(filePath);

		public async Task WriteAllTextAsync(string path, string contents, CancellationToken cancellationToken = default)
		{
			// The token cancels the write; a cancelled write may leave a partial file.
			await File.WriteAllTextAsync(path, contents, cancellationToken);
		}
	}
}
