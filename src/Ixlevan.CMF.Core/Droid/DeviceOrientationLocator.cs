/*
 * Exposes the shared DeviceOrientation instance as the service, and lets platform code hand it the
 * current Activity and forward orientation changes.
 */
namespace Ixlevan.CMF.Core.Droid
{
    using Android.App;

    public class DeviceOrientationLocator : IDeviceOrientationServiceLocator
    {
        public static void Init(Activity activity) => DeviceOrientation.Instance.Activity = activity;

        public static void NotifyOrientationChanged() => DeviceOrientation.Instance.ProcessOrientationChange();

        public IDeviceOrientation Service => DeviceOrientation.Instance;
    }
}
