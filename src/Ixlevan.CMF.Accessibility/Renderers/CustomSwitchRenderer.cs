/*
 * Android renderer for CustomSwitch, built on the Syncfusion SfSwitchRenderer and registered by
 * the ExportRenderer attribute below. A screen-reader activation runs AccessibilityCommand, whose
 * PerformClick raises a ViewClicked accessibility event; the SendAccessibilityEvent override
 * passes that on to the shared switch as Clicked. Releasing Enter while focused reports Clicked
 * straight away.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Enums;
using Ixlevan.CMF.Accessibility.Renderers;
using Syncfusion.XForms.Android.Buttons;
using Xamarin.Forms;
using EventTypes = Android.Views.Accessibility.EventTypes;

[assembly: ExportRenderer(typeof(CustomSwitch), typeof(CustomSwitchRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    /// <summary>
    /// Makes the Syncfusion switch focusable by keyboard and screen reader, and reports a
    /// screen-reader click or Enter to the shared control as Clicked.
    /// </summary>
    public class CustomSwitchRenderer : SfSwitchRenderer
    {
        public CustomSwitchRenderer(Context context) : base(context)
        {
            Focusable = true;
            // Focusable in touch mode keeps the switch reachable by keyboard even after the user
            // has touched the screen.
            FocusableInTouchMode = true;
            var accessibilityNodeInfoAction = new AccessibilityNodeInfoCompat.AccessibilityActionCompat(
                AccessibilityNodeInfoCompat.ActionClick, string.Empty);
            // The default click action is replaced, so a screen-reader activation goes through
            // AccessibilityCommand rather than the native default.
            ViewCompat.ReplaceAccessibilityAction(this, accessibilityNodeInfoAction, string.Empty, new AccessibilityCommand(this));
        }

        private CustomSwitch SharedSwitch
        {
            get => Element as CustomSwitch;
        }

        public override void SendAccessibilityEvent([GeneratedEnum] EventTypes eventType)
        {
            // The base event is sent before forwarding so the accessibility framework still sees
            // it; other event types are not forwarded, and a non-CustomSwitch Element reports
            // nothing.
            base.SendAccessibilityEvent(eventType);
            if (eventType == EventTypes.ViewClicked)
            {
                SharedSwitch?.OnAccessibilityEvent(ViewEventTypes.Clicked);
            }
        }

        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Enter)
            {
                SharedSwitch?.OnAccessibilityEvent(ViewEventTypes.Clicked);
            }
            // The key is passed on to the base after reporting, so its result still comes from the
            // Syncfusion renderer.
            return base.OnKeyUp(keyCode, e);
        }

        internal class AccessibilityCommand : Java.Lang.Object, IAccessibilityViewCommand
        {
            private readonly CustomSwitchRenderer switchRenderer;

            public AccessibilityCommand(CustomSwitchRenderer renderer)
            {
                switchRenderer = renderer;
            }

            public bool Perform(Android.Views.View p0, AccessibilityViewCommandCommandArguments p1)
            {
                switchRenderer?.PerformClick();
                // The view and arguments given by Android are not used; true marks the action as
                // performed.
                return true;
            }
        }
    }
}
