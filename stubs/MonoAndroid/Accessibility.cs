// Stand-in for Mono.Android: Android.Views.Accessibility. The AccessibilityManager is the device's:
// IsEnabled tells whether a screen reader (an accessibility service) is running, and each event
// sent reaches the running services through EventSent.
using System;
using System.Collections.Generic;

namespace Android.Views.Accessibility
{
    public enum EventTypes
    {
        ViewClicked = 1,
        ViewLongClicked = 2,
        ViewSelected = 4,
        ViewFocused = 8,
        ViewTextChanged = 16,
        ViewScrolled = 4096,
        ViewTextSelectionChanged = 8192,
        Announcement = 16384,
        ViewAccessibilityFocused = 32768,
        ViewAccessibilityFocusCleared = 65536,
    }

    public partial class AccessibilityEvent : Java.Lang.Object
    {
        public EventTypes EventType { get; set; }

        public IList<Java.Lang.ICharSequence> Text { get; } = new List<Java.Lang.ICharSequence>();

        public static AccessibilityEvent Obtain() => new AccessibilityEvent();

        public static AccessibilityEvent Obtain(EventTypes eventType) => new AccessibilityEvent { EventType = eventType };
    }

    public partial class AccessibilityManager : Java.Lang.Object
    {
        /// <summary>
        /// Raised with each event sent to the running accessibility services.
        /// </summary>
        public event EventHandler<AccessibilityEvent> EventSent;

        public bool IsEnabled { get; set; }

        public void SendAccessibilityEvent(AccessibilityEvent e)
        {
            if (!this.IsEnabled)
            {
                throw new InvalidOperationException("Accessibility off. Did you forget to check that?");
            }

            this.EventSent?.Invoke(this, e);
        }
    }
}
