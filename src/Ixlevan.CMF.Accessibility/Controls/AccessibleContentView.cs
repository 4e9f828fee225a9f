/*
 * A content view that turns an accessibility Clicked event into a run of its bound TappedCommand.
 * OnAccessibilityEvent and any direct caller of ExecuteTappedCommand go through the same checks.
 * TappedCommandParameter is passed to both CanExecute and Execute. Setting TappedCommand fires a
 * static change callback, which hands the new command to a virtual hook. That hook is empty here,
 * so subclasses can override it to react.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class AccessibleContentView : ContentView
    {
        public static readonly BindableProperty TappedCommandProperty =
            BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(AccessibleContentView),
            null, BindingMode.TwoWay, null, OnTappedCommandChanged);

        public static readonly BindableProperty TappedCommandParameterProperty =
            BindableProperty.Create(nameof(TappedCommandParameter), typeof(object), typeof(AccessibleContentView),
            null, BindingMode.TwoWay);

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public object TappedCommandParameter
        {
            get => GetValue(TappedCommandParameterProperty);
            set => SetValue(TappedCommandParameterProperty, value);
        }

        public void ExecuteTappedCommand()
        {
            if (TappedCommand == null)
                return;
            if (!TappedCommand.CanExecute(TappedCommandParameter))
                return;

            TappedCommand.Execute(TappedCommandParameter);
        }

        /// <summary>
        /// Bindable property callbacks must be static, so this casts the bindable back to the view
        /// and forwards only the new value, dropping the old one.
        /// </summary>
        static void OnTappedCommandChanged(BindableObject bindable, object oldValue, object newValue) =>
                    ((AccessibleContentView)bindable).OnTappedCommandChanged((ICommand)newValue);

        protected virtual void OnTappedCommandChanged(ICommand command)
        {

        }


        /// <summary>
        /// Only Clicked runs the command; all other event types are ignored.
        /// </summary>
        public void OnAccessibilityEvent(Enums.ViewEventTypes eventType)
        {
            if (eventType == Enums.ViewEventTypes.Clicked)
            {
                ExecuteTappedCommand();
            }
        }



    }
}
