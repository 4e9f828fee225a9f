/*
 * Lets XAML attach a long-press command and a parameter to any bindable object. Only a change of
 * the command to a non-null value on an Element adds the effect; clearing the command leaves the
 * effect attached, and setting only the parameter adds nothing.
 */
using System.Linq;
using System.Windows.Input;
using Ixlevan.CMF.Core.Shared.Effects;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
    /// <summary>
    /// Attached long-press command and parameter, which LongPressEffect runs on a long click.
    /// Setting a command on an element adds the long-press effect to it, once.
    /// </summary>
    public static class Events
    {
        public static readonly BindableProperty LongPressCommandProperty =
            BindableProperty.CreateAttached("LongPressCommand", typeof(ICommand), typeof(Events), null, propertyChanged: OnLongPressCommandChanged);

        /// <summary>
        /// No change callback: the parameter is only stored for whatever runs the command.
        /// </summary>
        public static readonly BindableProperty LongPressCommandParameterProperty =
            BindableProperty.CreateAttached("LongPressCommandParameter", typeof(object), typeof(Events), null);

        public static ICommand GetLongPressCommand(BindableObject view) => (ICommand)view.GetValue(LongPressCommandProperty);

        public static void SetLongPressCommand(BindableObject view, ICommand value) => view.SetValue(LongPressCommandProperty, value);

        public static object GetLongPressCommandParameter(BindableObject view) => view.GetValue(LongPressCommandParameterProperty);

        public static void SetLongPressCommandParameter(BindableObject view, object value) => view.SetValue(LongPressCommandParameterProperty, value);

        private static void OnLongPressCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The OfType check keeps it to one effect when the command is replaced: setting
            // command A and then B adds the effect only for A.
            if (newValue != null && bindable is Element element && !element.Effects.OfType<LongPressRoutingEffect>().Any())
            {
                element.Effects.Add(new LongPressRoutingEffect());
            }
        }
    }
}
