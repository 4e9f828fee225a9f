/*
 * Android renderer for AccessibleStackLayout that passes native accessibility and key activity on
 * to the shared layout. The constructor makes the view focusable and swaps its accessibility click
 * action for an AccessibilityCommand, which calls PerformClick on this renderer. Accessibility
 * events the view sends are mapped to ViewEventTypes and handed to the layout's
 * OnAccessibilityEvent. Releasing the Enter key hands over Clicked the same way.
 */
using System;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Enums;
using LorlaLix.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Ixlevan.CMF.Accessibility.Controls.AccessibleStackLayout), typeof(CMFStackLayoutRenderer))]
namespace LorlaLix.Droid.Renderers
{
    public class CMFStackLayoutRenderer : VisualElementRenderer<StackLayout>
    {
        /// <summary>
        /// Null while Element is unset or is not an AccessibleStackLayout; every ?. call on it is
        /// then skipped.
        /// </summary>
        private Ixlevan.CMF.Accessibility.Controls.AccessibleStackLayout SharedStackLayout => Element as Ixlevan.CMF.Accessibility.Controls.AccessibleStackLayout;

        public CMFStackLayoutRenderer(Android.Content.Context context) : base(context)
        {
            // A view that cannot take focus never gets key events, so OnKeyUp would not see Enter.
            Focusable = true;
            FocusableInTouchMode = true;

            var accessibilityNodeInfo = new AccessibilityNodeInfoCompat.AccessibilityActionCompat(AccessibilityNodeInfoCompat.ActionClick, string.Empty);

            var action = new AccessibilityCommand(this);
            // Replaces the click action on this view so a screen reader's activate gesture goes
            // through AccessibilityCommand.
            ViewCompat.ReplaceAccessibilityAction(this, accessibilityNodeInfo, string.Empty, action);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<StackLayout> e)
        {
            base.OnElementChanged(e);
        }

        /// <summary>
        /// The base call runs first so Android still dispatches the native event; the mapped value
        /// is forwarded after it, and unmapped types arrive as NotDefined.
        /// </summary>
        public override void SendAccessibilityEvent(Android.Views.Accessibility.EventTypes eventType)
        {
            base.SendAccessibilityEvent(eventType);

            SharedStackLayout?.OnAccessibilityEvent(GetSharedEventFromNative(eventType));
        }

        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            // Only Enter raises Clicked; every key, Enter included, still reaches the base
            // handler, whose result is returned.
            if (keyCode == Keycode.Enter)
            {
                SharedStackLayout?.OnAccessibilityEvent(ViewEventTypes.Clicked);
            }

            return base.OnKeyUp(keyCode, e);
        }

        /// <summary>
        /// One-to-one mapping, e.g. ViewAccessibilityFocusCleared gives
        /// AccessibilityFocusedCleared; any type not listed gives NotDefined.
        /// </summary>
        private ViewEventTypes GetSharedEventFromNative(Android.Views.Accessibility.EventTypes eventTypes)
        {
            switch (eventTypes)
            {
                case Android.Views.Accessibility.EventTypes.ViewClicked: return ViewEventTypes.Clicked;
                case Android.Views.Accessibility.EventTypes.ViewLongClicked: return ViewEventTypes.LongClicked;
                case Android.Views.Accessibility.EventTypes.ViewScrolled: return ViewEventTypes.Scrolled;
                case Android.Views.Accessibility.EventTypes.ViewSelected: return ViewEventTypes.Selected;
                case Android.Views.Accessibility.EventTypes.ViewTextChanged: return ViewEventTypes.TextChanged;
                case Android.Views.Accessibility.EventTypes.ViewFocused: return ViewEventTypes.Focused;
                case Android.Views.Accessibility.EventTypes.ViewTextSelectionChanged: return ViewEventTypes.TextSelectionChanged;
                case Android.Views.Accessibility.EventTypes.ViewAccessibilityFocused: return ViewEventTypes.AccessibilityFocused;
                case Android.Views.Accessibility.EventTypes.ViewAccessibilityFocusCleared: return ViewEventTypes.AccessibilityFocusedCleared;
                default:
                    return ViewEventTypes.NotDefined;
            }
        }

        internal class AccessibilityCommand : Java.Lang.Object, IAccessibilityViewCommand
        {
            private readonly CMFStackLayoutRenderer layoutRenderer;
            public AccessibilityCommand(CMFStackLayoutRenderer renderer)
            {
                layoutRenderer = renderer;
            }

            /// <summary>
            /// Both arguments are ignored, and true reports the action as handled; Android's
            /// PerformClick sends a ViewClicked event, which the override above forwards as
            /// Clicked.
            /// </summary>
            public bool Perform(Android.Views.View p0, AccessibilityViewCommandCommandArguments p1)
            {
                layoutRenderer?.PerformClick();
                return true;
            }
        }
    }
}
