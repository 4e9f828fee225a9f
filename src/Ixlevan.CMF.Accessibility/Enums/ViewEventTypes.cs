/*
 * Kinds of view events, stored in a byte; the OnAccessibilityEvent handlers in the controls act
 * only on Clicked.
 */
namespace Ixlevan.CMF.Accessibility.Enums
{
    public enum ViewEventTypes : byte
    {
        NotDefined = 0x0,
        AccessibilityFocusedCleared = 1,
        AccessibilityFocused = 2,
        Clicked = 3,
        Focused = 4,
        LongClicked = 5,
        Scrolled = 6,
        Selected = 7,
        TextChanged = 8,
        TextSelectionChanged = 9
    }
}
