/*
 * A frame whose only added behaviour is running AccessibilityClickCommand when an accessibility
 * Clicked event arrives; other event types are ignored.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class AccessibleFrame : Frame
    {
        public static readonly BindableProperty AccessibilityClickCommandProperty =
        BindableProperty.Create(nameof(AccessibilityClickCommand), typeof(ICommand), typeof(AccessibleFrame),
           null, BindingMode.TwoWay);
        public ICommand AccessibilityClickCommand
        {
            get => (ICommand)GetValue(AccessibilityClickCommandProperty);
            set => SetValue(AccessibilityClickCommandProperty, value);
        }


        public void OnAccessibilityEvent(Enums.ViewEventTypes accessibilityEvent)
        {
            if (accessibilityEvent == Enums.ViewEventTypes.Clicked)
            {
                Execute(AccessibilityClickCommand);
            }
        }

        /// <summary>
        /// Static and parameterless: the command is always checked and run with a null parameter,
        /// since the frame exposes no parameter property. A null command is ignored.
        /// </summary>
        public static void Execute(ICommand command)
        {
            if (command == null)
                return;
            if (command.CanExecute(null))
                command.Execute(null);
        }
    }
}
