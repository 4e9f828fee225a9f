// Stand-in for AndroidX.Core: AndroidX.Core.View.AccessibilityDelegateCompat; by default the node
// info describes the host view by its class.
using Android.Views.Accessibility;
using AndroidX.Core.View.Accessibility;
using AView = Android.Views.View;

namespace AndroidX.Core.View
{
    public partial class AccessibilityDelegateCompat : Java.Lang.Object
    {
        public virtual void OnInitializeAccessibilityEvent(AView host, AccessibilityEvent e)
        {
        }

        public virtual void OnInitializeAccessibilityNodeInfo(AView host, AccessibilityNodeInfoCompat info)
        {
            info.ClassName = host.AccessibilityClassName;
        }
    }
}
