/*
 * A time entry control that keeps a nullable TimeSpan in step with a masked text field and a
 * dialog-based picker button. Typed text is parsed with Format and Culture once no prompt
 * characters remain, and the result is stored in NullableTime. A time chosen in the IUserDialogs
 * dialog is stored the same way. Each change to NullableTime rewrites the masked text through
 * UpdateTime and raises TimeChanged from the PropertyChanged handler. Text that is complete but
 * fails to parse clears the value and raises OnInvalidTimeEntered.
 */
using System;
using System.Globalization;
using System.Linq;
using Acr.UserDialogs;
using Ixlevan.CMF.Core.Shared;
using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.MaskedEdit;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core.Controls
{
    public class CMFNullableTimePicker : Grid
    {
        /// <summary>
        /// The default CultureInfo is created once for the static field, so every picker that never
        /// sets Culture shares that one instance.
        /// </summary>
        public static readonly BindableProperty CultureProperty = BindableProperty.Create(
            propertyName: "Culture",
            returnType: typeof(CultureInfo),
            declaringType: typeof(CMFNullableTimePicker),
            defaultValue: new CultureInfo("en-GB"),
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// This is a TimeSpan custom format in which the backslash escapes the colon, so 9 h 5 min
        /// formats as "09:05". Keep it matching InputMask, because typed text must parse with
        /// exactly this format.
        /// </summary>
        public static readonly BindableProperty FormatProperty = BindableProperty.Create(
            propertyName: "Format",
            returnType: typeof(string),
            declaringType: typeof(CMFNullableTimePicker),
            defaultValue: @"hh\:mm",
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty InputMaskProperty = BindableProperty.Create(
            propertyName: "InputMask",
            returnType: typeof(string),
            declaringType: typeof(CMFNullableTimePicker),
            defaultValue: "00:00",
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Text that still contains this character counts as not fully typed and is not parsed.
        /// </summary>
        public static readonly BindableProperty PromptCharProperty = BindableProperty.Create(
            propertyName: "PromptChar",
            returnType: typeof(char),
            declaringType: typeof(CMFNullableTimePicker),
            defaultValue: '_',
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// No default value is given, so the time starts as null. The propertyChanged callback runs
        /// only when the stored value actually differs from the old one.
        /// </summary>
        public static readonly BindableProperty NullableTimeProperty = BindableProperty.Create(
            propertyName: nameof(NullableTime),
            returnType: typeof(TimeSpan?),
            declaringType: typeof(CMFNullableTimePicker),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CMFNullableTimePicker)bindable).UpdateTime());

        public CultureInfo Culture
        {
            get => (CultureInfo)GetValue(CultureProperty);
            set => SetValue(CultureProperty, value);
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        public string InputMask
        {
            get { return (string)GetValue(InputMaskProperty); }
            set { SetValue(InputMaskProperty, value); }
        }

        public char PromptChar
        {
            get { return (char)GetValue(PromptCharProperty); }
            set { SetValue(PromptCharProperty, value); }
        }

        /// <summary>
        /// Every change, through this setter or a binding, also rewrites the masked text from the
        /// new value.
        /// </summary>
        public TimeSpan? NullableTime
        {
            get { return (TimeSpan?)GetValue(NullableTimeProperty); }
            set
            {
                // SetValue fires the propertyChanged callback only for a different value, while
                // the explicit call below rewrites the masked text even when the same value is set
                // again.
                SetValue(NullableTimeProperty, value);
                UpdateTime();
            }
        }



        /// <summary>
        /// Supplies the time dialog opened by the button and is passed in through the constructor.
        /// </summary>
        readonly IUserDialogs userDialogs;
        public SfMaskedEdit MaskedInput { get; }
        public Button ButtonTimePicker { get; }
        public event EventHandler<NullableTimeChangedEventArgs> TimeChanged;
        public event EventHandler<EventArgs> OnInvalidTimeEntered;

        public CMFNullableTimePicker(IUserDialogs userDialogs)
        {
            this.userDialogs = userDialogs;

            // One auto-sized row and two auto-sized columns hold the masked field in column 0 and
            // the button in column 1.
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            HorizontalOptions = new LayoutOptions(LayoutAlignment.Start, false);
            VerticalOptions = new LayoutOptions(LayoutAlignment.Start, false);

            // BindingContext is the picker itself, so the Mask and PromptChar bindings below
            // follow this control's InputMask and PromptChar properties.
            MaskedInput = new SfMaskedEdit
            {
                MaskType = MaskType.Text,
                HidePromptOnLeave = false,
                ClearButtonVisibility = Syncfusion.XForms.Editors.ClearButtonVisibilityMode.WhileEditing,
                BindingContext = this,
                Keyboard = Keyboard.Numeric,
                ReturnType = ReturnType.Next
            };
            MaskedInput.SetBinding(SfMaskedEdit.MaskProperty, nameof(InputMask));
            MaskedInput.SetBinding(SfMaskedEdit.PromptCharProperty, nameof(PromptChar));
            MaskedInput.ValueChanged += MaskedInput_ValueChanged;

            ButtonTimePicker = new Button();
            ButtonTimePicker.Clicked += ButtonTimePickerOnClicked;
            // Kept out of the tab order, so keyboard navigation moves between fields and skips the
            // picker button.
            ButtonTimePicker.IsTabStop = false;

            PropertyChanged += CMFNullableTimePicker_PropertyChanged;

            Children.Add(MaskedInput, 0, 0);
            Children.Add(ButtonTimePicker, 1, 0);
        }

        /// <summary>
        /// Turns every NullableTime change, whether from the setter, a two-way binding or the
        /// dialog, into a TimeChanged event carrying the current value.
        /// </summary>
        void CMFNullableTimePicker_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(NullableTime))
            {
                TimeChanged?.Invoke(this, new NullableTimeChangedEventArgs(NullableTime));
            }
        }

        /// <summary>
        /// Detaches the three handlers attached in the constructor when the object is finalized.
        /// </summary>
        ~CMFNullableTimePicker()
        {
            MaskedInput.ValueChanged -= MaskedInput_ValueChanged;
            ButtonTimePicker.Clicked -= ButtonTimePickerOnClicked;
            PropertyChanged -= CMFNullableTimePicker_PropertyChanged;
        }

        /// <summary>
        /// Only fully typed text is parsed. With the default prompt '_', "12:3_" is ignored and
        /// "12:30" becomes 12 h 30 min. "25:00" fails the hh range, so it clears the time and
        /// raises OnInvalidTimeEntered. Null or empty text clears the time.
        /// </summary>
        void MaskedInput_ValueChanged(object sender, Syncfusion.XForms.MaskedEdit.ValueChangedEventArgs eventArgs)
        {
            string input = eventArgs.Value as string;
            if (string.IsNullOrEmpty(input))
            {
                // We can assume that when null, it was explicitly cleared
                ClearTime(false);
                return;
            }
            else if (!input.ToCharArray().ToList().Contains(PromptChar))
            {
                TimeSpan time;
                if (TimeSpan.TryParseExact(input, Format, Culture, TimeSpanStyles.None, out time))
                {
                    AssignTime(time, false);
                }
                else
                {
                    ClearTime();
                    OnInvalidTimeEntered?.Invoke(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// This is an async void event handler. The dialog opens on the current time, or on the
        /// clock's time of day when none is set, with one-minute steps and a 24-hour clock.
        /// Cancelling leaves NullableTime unchanged.
        /// </summary>
        async void ButtonTimePickerOnClicked(object sender, EventArgs e)
        {
            var res = await userDialogs.TimePromptAsync(new TimePromptConfig
            {
                MinuteInterval = 1,
                SelectedTime = NullableTime ?? DateTime.Now.TimeOfDay,
                Use24HourClock = true,
            });

            if (res.Ok)
                AssignTime(res.SelectedTime);
        }

        /// <summary>
        /// Writes NullableTime into the editor as an empty string for null, or as the value
        /// formatted with Format and Culture, so 9 h 5 min becomes "09:05".
        /// </summary>
        private void UpdateTime()
        {
            if (!NullableTime.HasValue)
            {
                MaskedInput.Value = string.Empty;
                return;
            }

            MaskedInput.Value = NullableTime.Value.ToString(Format, Culture);
        }

        public void ClearTime(bool updateMaskedInput = true)
        {
            // Assigning through the property setter also calls UpdateTime, whatever
            // updateMaskedInput is.
            NullableTime = null;

            // May want to clear the masked input if the selection was cleared from the time picker
            // or the user blanked out the the input, but not if we clear because of invalid input
            if (updateMaskedInput)
                UpdateTime();
        }

        /// <summary>
        /// Sets a time from code, and passing null here ends in the same state as ClearTime.
        /// </summary>
        public void AssignTime(TimeSpan? time, bool updateMaskedInput = true)
        {
            NullableTime = time;

            // May want to clear the masked input if the selection was cleared from the Date Time picker
            // or the user blanked out the the input, but not if we clear because of invalid input
            if (updateMaskedInput)
                UpdateTime();
        }



    }
    /// <summary>
    /// Carries the time value at the moment TimeChanged is raised, and NewValue is null when the
    /// time was cleared.
    /// </summary>
    public class NullableTimeChangedEventArgs : EventArgs
    {
        public TimeSpan? NewValue;
        public NullableTimeChangedEventArgs(TimeSpan? value)
        {
            NewValue = value;
        }
    }
}
