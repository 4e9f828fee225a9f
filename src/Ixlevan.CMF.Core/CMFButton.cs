/*
 * A Button that runs the license check whenever one is constructed.
 */
using Ixlevan.CMF.Core.Licensing;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    public class CMFButton: Button
    {
        public CMFButton()
        {
            // Verify License first
            LicenseVerifier.VerifyCMFLicensed();
        }
    }
}
