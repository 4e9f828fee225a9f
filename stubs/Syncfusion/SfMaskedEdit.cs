// Stand-in for Syncfusion's SfMaskedEdit (Syncfusion.XForms.MaskedEdit) and its
// ClearButtonVisibilityMode (Syncfusion.XForms.Editors): a Xamarin.Forms view holding the mask,
// the prompt character and the value as typed (literals and prompt characters included); a new
// value raises ValueChanged with it. It draws nothing.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Editors
{
    public enum ClearButtonVisibilityMode
    {
        Never,
        WhileEditing,
    }
}

namespace Syncfusion.XForms.MaskedEdit
{
    using Syncfusion.XForms.Editors;

    public enum MaskType
    {
        Text,
        RegEx,
    }

    public class SfMaskedEdit : View
    {
        public static readonly BindableProperty MaskProperty =
            BindableProperty.Create(nameof(Mask), typeof(string), typeof(SfMaskedEdit));

        public static readonly BindableProperty PromptCharProperty =
            BindableProperty.Create(nameof(PromptChar), typeof(char), typeof(SfMaskedEdit), '_');

        /// <summary>
        /// The value is never checked or formatted against Mask; any object set is stored and
        /// raised as it is.
        /// </summary>
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(SfMaskedEdit), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((SfMaskedEdit)bindable).ValueChanged?.Invoke(bindable, new ValueChangedEventArgs(newValue)));

        public event EventHandler<ValueChangedEventArgs> ValueChanged;

        public MaskType MaskType { get; set; }

        public bool HidePromptOnLeave { get; set; }

        public ClearButtonVisibilityMode ClearButtonVisibility { get; set; }

        public Keyboard Keyboard { get; set; } = Keyboard.Default;

        public ReturnType ReturnType { get; set; }

        public string Mask
        {
            get => (string)this.GetValue(MaskProperty);
            set => this.SetValue(MaskProperty, value);
        }

        public char PromptChar
        {
            get => (char)this.GetValue(PromptCharProperty);
            set => this.SetValue(PromptCharProperty, value);
        }

        public object Value
        {
            get => this.GetValue(ValueProperty);
            set => this.SetValue(ValueProperty, value);
        }
    }

    /// <summary>
    /// Carries only the value; Syncfusion's arguments also tell whether the mask has been filled
    /// in.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object value)
        {
            this.Value = value;
        }

        public object Value { get; }
    }
}
