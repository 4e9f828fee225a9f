/*
 * A stack layout that responds the same way to a finger tap and to an accessibility Clicked event:
 * it runs TapCommand with TapCommandParams, then raises TappedEvent. The constructor attaches its
 * own tap gesture recognizer, so tapping works without any markup. Execute skips a null command or
 * one whose CanExecute rejects the parameter, but TappedEvent is raised either way.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class AccessibleStackLayout : StackLayout
    {
        public static readonly BindableProperty TapCommandProperty =
                   BindableProperty.Create(nameof(TapCommand), typeof(ICommand), typeof(AccessibleStackLayout),
                       null, BindingMode.TwoWay);

        public static readonly BindableProperty TapCommandParamsProperty =
                   BindableProperty.Create(nameof(TapCommandParams), typeof(object), typeof(AccessibleStackLayout),
                       null, BindingMode.TwoWay);

        public ICommand TapCommand
        {
            get => (ICommand)GetValue(TapCommandProperty);
            set => SetValue(TapCommandProperty, value);
        }

        public object TapCommandParams
        {
            get => GetValue(TapCommandParamsProperty);
            set => SetValue(TapCommandParamsProperty, value);
        }
        public event EventHandler TappedEvent;

        public AccessibleStackLayout()
        {
            TapGestureRecognizer recognizer = new TapGestureRecognizer();
            recognizer.Tapped += TapGestureRecognizer_Tapped;
            this.GestureRecognizers.Add(recognizer);
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Execute(TapCommand);
            // Listeners see the event after the command has run, with null rather than
            // EventArgs.Empty as the arguments.
            TappedEvent?.Invoke(this, null);
        }

        /// <summary>
        /// Mirrors the tap handler so that screen-reader activation and touch behave alike; other
        /// event types do nothing.
        /// </summary>
        public void OnAccessibilityEvent(Enums.ViewEventTypes accessibilityEvent)
        {
            if (accessibilityEvent == Enums.ViewEventTypes.Clicked)
            {
                Execute(TapCommand);
                TappedEvent?.Invoke(this, null);
            }
        }

        public void Execute(ICommand command)
        {
            if (command == null)
                return;
            if (command.CanExecute(TapCommandParams))
                command.Execute(TapCommandParams);

        }
    }
}
