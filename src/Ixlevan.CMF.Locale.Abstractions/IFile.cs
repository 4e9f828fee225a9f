/*
 * Puts file existence checks, synchronous reads and cancellable asynchronous writes behind an
 * interface. The token on WriteAllTextAsync defaults to CancellationToken.None, so callers may
 * leave it out.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface IFile
    {
        Task WriteAllTextAsync(string path, string contents, CancellationToken cancellationToken = default(CancellationToken));

        bool Exists(string path);

        string ReadAllText(string path);
    }
}
