/*
 * Accessibility traits for views, marked as flags and numbered in sequence from None at 0 to
 * Button_Header at 17.
 */
using System;

namespace Ixlevan.CMF.Accessibility.Enums
{
    [Flags]
    public enum AccessibilityTrait : int
    {
        None = 0,
        Button = 1,
        Link = 2,
        SearchField = 3,
        Image = 4,
        Selected = 5,
        PlaysSound = 6,
        KeyboardKey = 7,
        StaticText = 8,
        SummaryElement = 9,
        NotEnabled = 10,
        UpdatesFrequently = 11,
        StartsMediaSession = 12,
        Adjustable = 13,
        AllowsDirectInteraction = 14,
        CausesPageTurn = 15,
        Header = 16,
        Button_Header = 17
    }
}
