/*
 * A switch that flips its IsOn state when it receives an accessibility Clicked event; other events
 * leave it unchanged.
 */
using Syncfusion.XForms.Buttons;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class CustomSwitch : SfSwitch
    {
        public void OnAccessibilityEvent(Enums.ViewEventTypes accessibilityEvent)
        {
            if (accessibilityEvent == Enums.ViewEventTypes.Clicked)
            {
                this.IsOn = !this.IsOn;
            }
        }
    }
}
