// Stand-in for AndroidX.Core: AndroidX.Core.View.ViewCompat's accessibility calls. A view keeps its
// accessibility delegate and its replaced actions; performing an action, as a screen reader does,
// runs the command that replaced it, or clicks the view for a click action not replaced.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.OS;
using AndroidX.Core.View.Accessibility;
using AView = Android.Views.View;

namespace AndroidX.Core.View
{
    public static partial class ViewCompat
    {
        private static readonly ConditionalWeakTable<AView, AccessibilityDelegateCompat> Delegates = new ConditionalWeakTable<AView, AccessibilityDelegateCompat>();
        private static readonly ConditionalWeakTable<AView, Dictionary<int, IAccessibilityViewCommand>> Actions = new ConditionalWeakTable<AView, Dictionary<int, IAccessibilityViewCommand>>();

        public static void SetAccessibilityDelegate(AView v, AccessibilityDelegateCompat accessibilityDelegate) =>
            Delegates.AddOrUpdate(v, accessibilityDelegate);

        public static void ReplaceAccessibilityAction(AView view, AccessibilityNodeInfoCompat.AccessibilityActionCompat replacedAction, string label, IAccessibilityViewCommand command) =>
            Actions.GetOrCreateValue(view)[replacedAction.Id] = command;

        /// <summary>
        /// Fills the node info a screen reader reads for the view, through the view's delegate.
        /// </summary>
        public static void OnInitializeAccessibilityNodeInfo(AView v, AccessibilityNodeInfoCompat info) =>
            (Delegates.TryGetValue(v, out var accessibilityDelegate) ? accessibilityDelegate : new AccessibilityDelegateCompat()).OnInitializeAccessibilityNodeInfo(v, info);

        public static bool PerformAccessibilityAction(AView view, int action, Bundle arguments)
        {
            if (Actions.TryGetValue(view, out var actions) && actions.TryGetValue(action, out var command))
            {
                return command.Perform(view, null);
            }

            return action == AccessibilityNodeInfoCompat.ActionClick && view.PerformClick();
        }
    }
}
