// Stand-in for Mono.Android: Android.Content.Context, a plain device context. The device's system
// services and resources are one each, shared by every context as on a device.
using System.Collections.Generic;
using Android.Content.Res;
using Android.Views.Accessibility;

namespace Android.Content
{
    public partial class Context : Java.Lang.Object
    {
        public const string AccessibilityService = "accessibility";

        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>
        {
            [AccessibilityService] = new AccessibilityManager(),
        };

        private static readonly Resources DeviceResources = new Resources();

        public virtual Resources Resources => DeviceResources;

        public virtual Java.Lang.Object GetSystemService(string name) =>
            SystemServices.TryGetValue(name, out var service) ? service : null;
    }
}
