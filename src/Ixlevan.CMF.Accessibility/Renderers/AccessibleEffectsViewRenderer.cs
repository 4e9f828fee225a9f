/*
 * Extends the Syncfusion effects-view renderer so an AccessibleEffectsView behaves like the other
 * accessible views. The view is made focusable, and the click accessibility action is routed
 * through AccessibilityCommand to PerformClick. Native accessibility events, and Enter key
 * releases reported as clicks, are passed to the shared element's OnAccessibilityEvent.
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
using Syncfusion.XForms.Android.EffectsView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using EventTypes = Android.Views.Accessibility.EventTypes;

[assembly: ExportRenderer(typeof(AccessibleEffectsView), typeof(AccessibleEffectsViewRenderer))]
namespace Ixlevan.CMF.Accessibility.Renderers
{
    public class AccessibleEffectsViewRenderer : SfEffectsViewRenderer
    {
        private AccessibleEffectsView SharedEffectsView
        {
            // The element is cast with "as", so this is null when the renderer holds an element of
            // another type, and reports to the element are then skipped.
            get => Element as AccessibleEffectsView;
        }
        public AccessibleEffectsViewRenderer(Context context) : base(context)
        {
            // Focus from both keys and touch is needed so that Enter key events reach this view.
            Focusable = true;
            FocusableInTouchMode = true;
            var accessibilityNodeInfoAction = new AccessibilityNodeInfoCompat.AccessibilityActionCompat(
                AccessibilityNodeInfoCompat.ActionClick, string.Empty);
            // The standard click action is kept, but a screen reader's activate gesture now runs
            // AccessibilityCommand.Perform.
            ViewCompat.ReplaceAccessibilityAction(this, accessibilityNodeInfoAction, string.Empty, new AccessibilityCommand(this));
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
        {
            base.OnElementChanged(e);
        }
        public override void SendAccessibilityEvent([global::Android.Runtime.GeneratedEnum] EventTypes eventType)
        {
            base.SendAccessibilityEvent(eventType);
            // The system receives the event first. The element is notified afterwards, and only
            // when it is an AccessibleEffectsView.
            SharedEffectsView?.OnAccessibilityEvent(GetSharedEventFromNative(eventType));
        }

        public override bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Enter)
            {
                // The click is reported before the base handles the key. The base's result is
                // still returned.
                SharedEffectsView?.OnAccessibilityEvent(ViewEventTypes.Clicked);
            }
            return base.OnKeyUp(keyCode, e);
        }

        /// <summary>
        /// Any native type not listed, such as an announcement, is passed on as NotDefined.
        /// </summary>
        private ViewEventTypes GetSharedEventFromNative(EventTypes eventTypes)
        {
            switch (eventTypes)
            {
                case EventTypes.ViewClicked:
                    return ViewEventTypes.Clicked;
                case EventTypes.ViewFocused:
                    return ViewEventTypes.Focused;
                case EventTypes.ViewLongClicked:
                    return ViewEventTypes.LongClicked;
                case EventTypes.ViewScrolled:
                    return ViewEventTypes.Scrolled;
                case EventTypes.ViewSelected:
                    return ViewEventTypes.Selected;
                case EventTypes.ViewTextChanged:
                    return ViewEventTypes.TextChanged;
                case EventTypes.ViewTextSelectionChanged:
                    return ViewEventTypes.TextSelectionChanged;
                case EventTypes.ViewAccessibilityFocused:
                    return ViewEventTypes.AccessibilityFocused;
                case EventTypes.ViewAccessibilityFocusCleared:
                    return ViewEventTypes.AccessibilityFocusedCleared;
                default:
                    return ViewEventTypes.NotDefined;
            }

        }

        internal class AccessibilityCommand : Java.Lang.Object, IAccessibilityViewCommand
        {
            private readonly AccessibleEffectsViewRenderer effectViewRenderer;

            public AccessibilityCommand(AccessibleEffectsViewRenderer renderer)
            {
                effectViewRenderer = renderer;
            }

            public bool Perform(Android.Views.View p0, AccessibilityViewCommandCommandArguments p1)
            {
                // Returns true, marking the action as handled, even when no renderer is held.
                effectViewRenderer?.PerformClick();
                return true;
            }
        }
    }
}
