/*
 * Plain mutable implementation of IBlobResourceDetails used for the location manager's results;
 * ResourceName stays null when Exists is false.
 */
using Ixlevan.CMF.Locale.Blob.Abstractions;

namespace Ixlevan.CMF.Locale.Blob.Models
{
    public class BlobResourceDetails : IBlobResourceDetails
    {
        public bool Exists { get; set; }
        public string ResourceName { get; set; }
    }
}
