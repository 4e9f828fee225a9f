/*
 * Zips, deletes and finds log files in the folder stored in Logger.ActualLogDirPath, which
 * WriteToFlatFile or WriteToFlatFileAsync set. ZipLogs, DeleteAllLogFiles and GetLogFileForDate
 * throw if that path is unset, so a file sink must be configured first.
 */
using Ixlevan.CMF.Core.Compression;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Ixlevan.CMF.Core.Logging {
    public class LogHelper {
        public static async Task<string> ZipLogs( string destinationZipPath = null, string password = null ) {
            if( string.IsNullOrEmpty( Logger.ActualLogDirPath ) ) {
                throw new Exception( "Logging not configured to write to the file system!" );
            }
            // The emptiness test counts files of any extension, not only .log files.
            if( !Directory.Exists( Logger.ActualLogDirPath ) || !Directory.GetFiles( Logger.ActualLogDirPath ).Any() ) {
                throw new Exception( "No log files to zip!" );
            }
            // Zipper.Zip receives the whole folder, along with the optional destination path and
            // password.
            return await Zipper.Zip( Logger.ActualLogDirPath, destinationZipPath, password );
        }

        public static bool DeleteAllLogFiles() {
            if( string.IsNullOrEmpty( Logger.ActualLogDirPath ) ) {
                throw new Exception( "Logging not configured to write to the file system!" );
            }
            if( !Directory.Exists( Logger.ActualLogDirPath ) || !Directory.GetFiles( Logger.ActualLogDirPath ).Any() ) {
                // A missing or empty folder counts as a successful delete.
                return true;
            }
            // Only .log files are removed, so other files in the folder remain.
            var logFiles = Directory.GetFiles( Logger.ActualLogDirPath, "*.log" );
            foreach( var file in logFiles ) {
                File.Delete( file );
            }
            return true;
        }

        public static string GetLogFileForDate(DateTime dateTime) {
            if( string.IsNullOrEmpty( Logger.ActualLogDirPath ) ) {
                throw new Exception( "Logging not configured to write to the file system!" );
            }
            if( !Directory.Exists( Logger.ActualLogDirPath ) || !Directory.GetFiles( Logger.ActualLogDirPath ).Any() ) {
                return null;
            }
            var logFiles = Directory.GetFiles( Logger.ActualLogDirPath, "*.log" );
            foreach(var file in logFiles) {
                var fileInfo = new FileInfo( file );
                // Matches on the file's creation date, ignoring the time of day, and returns the
                // first match found.
                if( fileInfo.CreationTime.Date == dateTime.Date ) {
                    return file;
                }
            }
            return null;
        }

        public static string GetLogFileForToday() {
            return GetLogFileForDate( DateTime.Today );
        }
    }
}
