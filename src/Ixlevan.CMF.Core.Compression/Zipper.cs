using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Core.Compression {
    public static class Zipper {
        /// <summary>
        /// Zips the files of a folder into one archive, encrypted with the password when one is given
        /// </summary>
        /// <param name="folderPath">Folder whose files are zipped</param>
        /// <param name="destinationZipPath">Archive path; when null the archive is put next to the folder, named after it</param>
        /// <param name="password">Archive password; null or empty for none</param>
        /// <returns>The archive's path</returns>
        public static Task<string> Zip( string folderPath, string destinationZipPath = null, string password = null ) {
            return Task.Run( () => {
                var zipPath = destinationZipPath ?? folderPath.TrimEnd( '/' ) + ".zip";
                var fastZip = new FastZip { Password = string.IsNullOrEmpty( password ) ? null : password };
                fastZip.CreateZip( zipPath, folderPath, false, null );
                return zipPath;
            } );
        }
    }
}
