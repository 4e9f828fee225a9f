// Stand-in for AndroidX.Core: AndroidX.Core.Content.FileProvider, which gives a content URI for an
// app's file under a provider authority. The app's manifest declares its providers; here the app
// adds its authority with AddAuthority at its start.
using System.Collections.Generic;
using Android.Content;

namespace AndroidX.Core.Content
{
    public partial class FileProvider : Java.Lang.Object
    {
        private static readonly HashSet<string> Authorities = new HashSet<string>();

        /// <summary>
        /// Declares a provider with the authority, as the app's manifest does.
        /// </summary>
        public static void AddAuthority(string authority)
        {
            lock (Authorities)
            {
                Authorities.Add(authority);
            }
        }

        /// <summary>
        /// content://authority/path of the file; throws IllegalArgumentException when no provider
        /// has the authority.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            lock (Authorities)
            {
                if (!Authorities.Contains(authority))
                {
                    throw new Java.Lang.IllegalArgumentException("Couldn't find meta-data for provider with authority " + authority);
                }
            }

            return Android.Net.Uri.Parse("content://" + authority + file.AbsolutePath);
        }
    }
}
