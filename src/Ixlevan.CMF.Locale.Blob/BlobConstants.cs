/*
 * Names this blob component in the ServiceNotConfiguredException raised when its configuration is
 * missing.
 */
namespace Ixlevan.CMF.Locale.Blob
{
    internal static class BlobConstants
    {
        public const string ServiceName = "Ixlevan.CMF.Locale.Blob";
    }
}
