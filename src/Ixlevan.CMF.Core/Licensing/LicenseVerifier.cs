using System.ComponentModel;

namespace Ixlevan.CMF.Core.Licensing
{
    /// <summary>
    /// The licence check the licensed controls and renderers call first. No licence key is held,
    /// so every call refuses with a LicenseException and the caller stops there.
    /// </summary>
    public static class LicenseVerifier
    {
        /// <summary>
        /// Throws LicenseException: no Ixlevan CMF licence is present.
        /// </summary>
        public static void VerifyCMFLicensed()
        {
            throw new LicenseException(typeof(LicenseVerifier), null,
                "No Ixlevan CMF licence is present; the licensed controls and renderers cannot be used.");
        }
    }
}
