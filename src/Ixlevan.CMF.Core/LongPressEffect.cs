/*
 * Runs a bindable command when the user long-presses a Forms element on Android. The effect
 * attaches an Android long-click listener to the native control, or to the container when there is
 * no control. The listener reads the command and parameter from Events attached properties at
 * press time. OnDetached removes the listener only if OnAttached actually set one.
 */
using System;
using System.ComponentModel;

using Android.Content;
using Android.Views;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using AView = Android.Views.View;

[assembly: ResolutionGroupName("Ixlevan.CMF.Core")]
[assembly: ExportEffect(typeof(Ixlevan.CMF.Core.LongPressEffect), nameof(Ixlevan.CMF.Core.LongPressEffect))]

namespace Ixlevan.CMF.Core
{
    public class LongPressEffect : PlatformEffect
    {
        private AView view;
        private bool isAttached;

        protected override void OnAttached()
        {
            // Falls back to Container when there is no Control; when both are null, nothing is
            // attached and isAttached stays false.
            view = Control == null ? Container : Control;

            // Bail out if no view to work with
            if (view == null)
            {
                return;
            }

            isAttached = true;

            view.SetOnLongClickListener(new OnLongClickListener(Element));
        }

        protected override void OnDetached()
        {
            if (!isAttached)
            {
                return;
            }

            // Any exception while clearing the listener is swallowed so detaching never throws.
            try
            {
                isAttached = false;
                view.SetOnLongClickListener(null);

            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// The command is looked up on each press rather than captured at attach time, so rebinding
        /// LongPressCommand takes effect straight away.
        /// </summary>
        private class OnLongClickListener : Java.Lang.Object, AView.IOnLongClickListener
        {
            private Element element;

            public OnLongClickListener(Element element)
            {
                this.element = element;
            }

            public bool OnLongClick(AView v)
            {
                var command = Events.GetLongPressCommand(element);
                if (command == null)
                {
                    // Returning false marks the long press as unhandled, so Android does not
                    // consume it; this happens when there is no command or CanExecute is false.
                    return false;
                }

                var parameter = Events.GetLongPressCommandParameter(element);
                if (command.CanExecute(parameter) == false)
                {
                    return false;
                }

                command.Execute(parameter);
                // Returning true consumes the long press after the command has run.
                return true;
            }
        }
    }
}
