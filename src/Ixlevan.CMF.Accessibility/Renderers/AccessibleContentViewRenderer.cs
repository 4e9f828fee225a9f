/*
 * Renders an AccessibleContentView as a focusable Android view and forwards its accessibility
 * activity to the shared Forms control. Each accessibility event the view sends is translated into
 * a ViewEventTypes value and passed to the element's OnAccessibilityEvent. Releasing the Enter key
 * is reported as a click in the same way. The constructor replaces the standard click
 * accessibility action with AccessibilityCommand, which turns a screen reader's activate gesture
 * into PerformClick on this renderer.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.Core.View.Accessibility;
using Ixlevan.CMF.Accessibility.Controls;
using Ixlevan.CMF.Accessibility.Enums;
using Ixlevan.CMF.Accessibility.Renderers;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(AccessibleContentView), typeof(AccessibleContentViewRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    public class AccessibleContentViewRenderer : VisualElementRenderer<AccessibleContentView>
    {
        public AccessibleContentViewRenderer(Context context) : base(context)
        {
            // Key events go to the focused view, so the view must be able to take focus, both from
            // keys and in touch mode, for OnKeyUp to see Enter.
            Focusable = true;
            FocusableInTouchMode = true;
            var accessibilityNodeInfoAction = new AccessibilityNodeInfoCompat.AccessibilityActionCompat(
                AccessibilityNodeInfoCompat.ActionClick, string.Empty);
            // The standard click action keeps its id, but its handler becomes
            // AccessibilityCommand.Perform.
            ViewCompat.ReplaceAccessibilityAction(this, accessibilityNodeInfoAction, string.Empty, new AccessibilityCommand(this));
        }

        private AccessibleContentView SharedControl
        {
            get => Element;
        }

        public override void SendAccessibilityEvent([global::Android.Runtime.GeneratedEnum] global::Android.Views.Accessibility.EventTypes eventType)
        {
            // The base call sends the event to the system first, and only afterwards is the
            // element told. A null element skips the notification.
            base.SendAccessibilityEvent(eventType);
            SharedControl?.OnAccessibilityEvent(GetSharedEventFromNative(eventType));
        }

        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Enter)
            {
                // Enter is reported before base handling runs. The key still reaches the base, and
                // the base's return value is what gets returned.
                SharedControl?.OnAccessibilityEvent(ViewEventTypes.Clicked);
            }
            return base.OnKeyUp(keyCode, e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AccessibleContentView> e)
        {
            base.OnElementChanged(e);
        }

        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Android.Graphics.Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
        }

        /// <summary>
        /// Each listed native type maps to its shared counterpart. Any other type, such as an
        /// announcement, becomes NotDefined and is still passed to the element.
        /// </summary>
        private ViewEventTypes GetSharedEventFromNative(global::Android.Views.Accessibility.EventTypes eventTypes)
        {
            switch (eventTypes)
            {
                case global::Android.Views.Accessibility.EventTypes.ViewClicked:
                    return ViewEventTypes.Clicked;
                case global::Android.Views.Accessibility.EventTypes.ViewFocused:
                    return ViewEventTypes.Focused;
                case global::Android.Views.Accessibility.EventTypes.ViewLongClicked:
                    return ViewEventTypes.LongClicked;
                case global::Android.Views.Accessibility.EventTypes.ViewScrolled:
                    return ViewEventTypes.Scrolled;
                case global::Android.Views.Accessibility.EventTypes.ViewSelected:
                    return ViewEventTypes.Selected;
                case global::Android.Views.Accessibility.EventTypes.ViewTextChanged:
                    return ViewEventTypes.TextChanged;
                case global::Android.Views.Accessibility.EventTypes.ViewTextSelectionChanged:
                    return ViewEventTypes.TextSelectionChanged;
                case global::Android.Views.Accessibility.EventTypes.ViewAccessibilityFocused:
                    return ViewEventTypes.AccessibilityFocused;
                case global::Android.Views.Accessibility.EventTypes.ViewAccessibilityFocusCleared:
                    return ViewEventTypes.AccessibilityFocusedCleared;
                default:
                    return ViewEventTypes.NotDefined;
            }

        }

        internal class AccessibilityCommand : Java.Lang.Object, IAccessibilityViewCommand
        {
            private readonly AccessibleContentViewRenderer contentViewRenderer;

            public AccessibilityCommand(AccessibleContentViewRenderer renderer)
            {
                contentViewRenderer = renderer;
            }

            public bool Perform(Android.Views.View p0, AccessibilityViewCommandCommandArguments p1)
            {
                // The action is reported as handled by returning true, even if the renderer
                // reference is null.
                contentViewRenderer?.PerformClick();
                return true;
            }
        }
    }
}
