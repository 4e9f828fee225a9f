/*
 * Reports whether the current runtime platform is iOS or Android, which are the only two platforms
 * PlatformSupportsXamEffects accepts.
 */
using Xamarin.Forms;

namespace Ixlevan.CMF.Core.Shared.Helpers
{
    public class XamEffectsHelper
    {
        public XamEffectsHelper()
        {
        }

        public static bool PlatformSupportsXamEffects
            => (Device.RuntimePlatform == Device.iOS || Device.RuntimePlatform == Device.Android);
    }
}
