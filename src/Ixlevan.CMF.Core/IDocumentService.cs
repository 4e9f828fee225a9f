/*
 * Contract that fetches a remote document by URL under a local file name.
 */
using System.Threading.Tasks;

namespace Ixlevan.CMF.Core
{
    public interface IDocumentService
    {
        Task<string> GetRemoteDocument(string localFileName, string remoteUrl);
    }
}
