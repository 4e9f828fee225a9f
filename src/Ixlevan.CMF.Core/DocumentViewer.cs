/*
 * Opens PDF, Excel and Word files in another app by sending an ACTION_VIEW intent for a
 * FileProvider content URI. Each public method passes a readable type name and its MIME types to
 * OpenFileIntent. Any failure there ends in a short toast that names the file type.
 */
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Content;
using Ixlevan.CMF.Core;
using Platform = Xamarin.Essentials.Platform;

namespace Ixlevan.CMF.Core
{
    public class DocumentViewer : IDocumentViewer
    {
        public void OpenPdf(string filePath) =>
            OpenFileIntent(filePath, "Adobe PDF", "application/pdf");

        public void OpenExcelSpreadsheet(string filePath) =>
            OpenFileIntent(filePath, "Microsoft Excel", "application/vnd.ms-excel", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");

        public void OpenWordDocument(string filePath) =>
            OpenFileIntent(filePath, "Microsoft Word", "application/msword", "application/vnd.openxmlformats-officedocument.wordprocessingml.document", "application/vnd.openxmlformats-officedocument.wordprocessingml.template");

        /// <summary>
        /// The first MIME type becomes the intent's type and any others go into EXTRA_MIME_TYPES.
        /// For example, OpenWordDocument sets application/msword and adds the two OpenXML types as
        /// extras.
        /// </summary>
        void OpenFileIntent(string filePath, string fileTypeDesc, params string[] mimeTypes)
        {
            try
            {
                var javaFile = new Java.IO.File(filePath);
                javaFile.SetReadable(true);

                // The authority is the package name plus ".fileprovider", which must match a
                // provider declared by the app, or GetUriForFile throws.
                var uri = FileProvider.GetUriForFile(Platform.CurrentActivity, $"{Platform.CurrentActivity.ApplicationContext.PackageName}.fileprovider", javaFile);
                var intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, mimeTypes[0]);

                if (mimeTypes.Length > 1)
                {
                    intent.PutExtra(Intent.ExtraMimeTypes, mimeTypes.ToList().Skip(1).ToArray());
                }

                intent.SetFlags(ActivityFlags.ClearWhenTaskReset | ActivityFlags.NewTask);
                // The second SetFlags keeps the earlier flags and adds read permission, so the
                // receiving app can open the content URI.
                intent.SetFlags(intent.Flags | ActivityFlags.GrantReadUriPermission);

                Platform.CurrentActivity.StartActivity(intent);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Toast.MakeText(Platform.CurrentActivity, $"No application available to view {fileTypeDesc} documents", ToastLength.Short).Show();
            }
        }
    }
}
