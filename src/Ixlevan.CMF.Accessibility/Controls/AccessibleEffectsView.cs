/*
 * An effects view that runs one bound command, AnimationCompletedCommand, in two cases: when its
 * animation completes, and when an accessibility Clicked event arrives. Both paths go through
 * Execute, which passes AnimationCompletedCommandParams to CanExecute and Execute and does nothing
 * for a null command. The constructor subscribes to AnimationCompleted, so the command fires after
 * every completed animation for the life of the view.
 */
using Syncfusion.XForms.EffectsView;
using System;
using Xamarin.Forms;
using System.Windows.Input;

namespace Ixlevan.CMF.Accessibility.Controls
{
    public class AccessibleEffectsView : SfEffectsView
    {
        public static readonly BindableProperty AnimationCompletedCommandProperty =
           BindableProperty.Create(nameof(AnimationCompletedCommand), typeof(ICommand), typeof(AccessibleEffectsView), null, BindingMode.TwoWay);

        public static readonly BindableProperty AnimationCompletedCommandParamsProperty =
        BindableProperty.Create(nameof(AnimationCompletedCommandParams), typeof(object), typeof(AccessibleEffectsView), null, BindingMode.TwoWay);

        public ICommand AnimationCompletedCommand
        {
            get => (ICommand)GetValue(AnimationCompletedCommandProperty);
            set => SetValue(AnimationCompletedCommandProperty, value);
        }

        public object AnimationCompletedCommandParams
        {
            get => GetValue(AnimationCompletedCommandParamsProperty);
            set => SetValue(AnimationCompletedCommandParamsProperty, value);
        }

        /// <summary>
        /// A Clicked event runs the command directly, without waiting for an animation to play.
        /// </summary>
        public void OnAccessibilityEvent(Enums.ViewEventTypes accessibilityEvent)
        {
            if (accessibilityEvent == Enums.ViewEventTypes.Clicked)
            {
                Execute(AnimationCompletedCommand);
            }
        }

        public AccessibleEffectsView()
        {
            AnimationCompleted += EffectsView_AnimationCompleted;
        }

        #region Events
        private void EffectsView_AnimationCompleted(object sender, EventArgs e)
        {
            Execute(AnimationCompletedCommand);
        }
        #endregion

        /// <summary>
        /// Public, so callers can pass any command, but the parameter always comes from
        /// AnimationCompletedCommandParams.
        /// </summary>
        public void Execute(ICommand command)
        {
            if (command == null)
                return;
            if (command.CanExecute(AnimationCompletedCommandParams))
                command.Execute(AnimationCompletedCommandParams);
        }

    }

}
