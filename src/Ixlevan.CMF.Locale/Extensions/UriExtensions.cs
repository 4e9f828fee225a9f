#nullable enable

using System;
using System.Linq;

namespace Ixlevan.CMF.Locale.Extensions
{
    public static class UriExtensions
    {
        public static Uri Append(this Uri uri, params string[] paths)
        {
            return new Uri(paths.Aggregate(uri.AbsoluteUri,
                (current, path) => $"{current.TrimEnd('/')}/{path.TrimStart('/')}"));
        }
        
        /// <summary>
        /// Any exception from building the Uri becomes false, with result left null.
        /// </summary>
        public static bool TryAppend(this Uri uri, out Uri? result, params string[] paths)
        {
            result = null;

            try
            {
                result = Append(uri, paths);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
