/*
 * Puts directory creation and file listing behind an interface so file-system access can be
 * substituted.
 */
using System.IO;

namespace Ixlevan.CMF.Locale.Abstractions
{
    public interface IDirectory
    {
        DirectoryInfo CreateDirectory(string path);

        string[] GetFiles(string path);
    }
}
