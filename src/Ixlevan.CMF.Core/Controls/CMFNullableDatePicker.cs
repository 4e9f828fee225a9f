/*
 * Provides a date entry control laid out as a one-row grid with a masked text input and a calendar
 * button, and both of them write one nullable date. Every change to NullableDate rewrites the
 * masked text through UpdateDate and raises DateChanged through the PropertyChanged handler. Text
 * that is complete but fails to parse clears the date and raises OnInvalidDateEntered.
 */
namespace Ixlevan.CMF.Core.Controls
{
  using System;
  using System.ComponentModel;
  using System.Globalization;
  using System.Linq;
  using Acr.UserDialogs;
  using Syncfusion.XForms.MaskedEdit;
  using Xamarin.Forms;

  public class CMFNullableDatePicker : Grid
  {
    public static readonly BindableProperty CultureProperty = BindableProperty.Create("Culture", typeof(CultureInfo), typeof(CMFNullableDatePicker), new CultureInfo("en-GB"), BindingMode.OneWay);
    /// <summary>
    /// Format must match InputMask: dd/MM/yyyy has the same length and slash positions as
    /// 00/00/0000, so a filled mask gives text that TryParseExact can read.
    /// </summary>
    public static readonly BindableProperty FormatProperty = BindableProperty.Create("Format", typeof(string), typeof(CMFNullableDatePicker), "dd/MM/yyyy", BindingMode.OneWay);
    public static readonly BindableProperty InputMaskProperty = BindableProperty.Create("InputMask", typeof(string), typeof(CMFNullableDatePicker), "00/00/0000", BindingMode.OneWay);
    /// <summary>
    /// Besides showing unfilled slots, this character marks the entered text as unfinished wherever
    /// it appears, and parsing is then skipped.
    /// </summary>
    public static readonly BindableProperty PromptCharProperty = BindableProperty.Create("PromptChar", typeof(char), typeof(CMFNullableDatePicker), '_', BindingMode.OneWay);

    public static readonly BindableProperty NullableDateProperty = BindableProperty.Create("NullableDate", typeof(DateTime?), typeof(CMFNullableDatePicker), null, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) => ((CMFNullableDatePicker)bindable).UpdateDate());

    private readonly IUserDialogs userDialogs;

    public CultureInfo Culture
    {
      get { return (CultureInfo)GetValue(CultureProperty); }
      set { SetValue(CultureProperty, value); }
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

    public DateTime? NullableDate
    {
      get { return (DateTime?)GetValue(NullableDateProperty); }
      // The setter rewrites the masked text, and so does every change through a binding.
      set
      {
        SetValue(NullableDateProperty, value);
        UpdateDate();
      }
    }

    public Syncfusion.XForms.MaskedEdit.SfMaskedEdit MaskedInput { get; }
    public Button ButtonCalendar { get; }

    /// <summary>
    /// Raised for each NullableDate change, whether it comes from typing, the calendar, the public
    /// methods or a binding; NewValue is null after clearing.
    /// </summary>
    public event EventHandler<NullableDateChangedEventArgs> DateChanged;
    /// <summary>
    /// Raised after fully entered text fails to parse, once the date has been cleared.
    /// </summary>
    public event EventHandler<EventArgs> OnInvalidDateEntered;

    public CMFNullableDatePicker(IUserDialogs userDialogs)
    {
      this.userDialogs = userDialogs;
      RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
      ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
      ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

      HorizontalOptions = new LayoutOptions(LayoutAlignment.Start, false);
      VerticalOptions = new LayoutOptions(LayoutAlignment.Start, false);

      // With the picker as BindingContext, the Mask and PromptChar bindings below read this
      // control's own InputMask and PromptChar.
      MaskedInput = new SfMaskedEdit()
      {
        MaskType = MaskType.Text,
        HidePromptOnLeave = false,
        ClearButtonVisibility = Syncfusion.XForms.Editors.ClearButtonVisibilityMode.WhileEditing,
        BindingContext = this,
        Keyboard = Keyboard.Numeric,
        ReturnType = ReturnType.Next
      };

      MaskedInput.SetBinding(SfMaskedEdit.MaskProperty, "InputMask");
      MaskedInput.SetBinding(SfMaskedEdit.PromptCharProperty, "PromptChar");
      MaskedInput.ValueChanged += MaskedInput_ValueChanged;

      ButtonCalendar = new Button();

      ButtonCalendar.Clicked += ButtonCalendarOnClicked;

      ButtonCalendar.IsTabStop = false;

      this.PropertyChanged += CMFNullableDatePicker_PropertyChanged;

      // Adding View to Grid.
      Children.Add(MaskedInput, 0, 0);
      Children.Add(ButtonCalendar, 1, 0);
    }

    private void CMFNullableDatePicker_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == NullableDateProperty.PropertyName)
      {
        DateChanged?.Invoke(this, new NullableDateChangedEventArgs(NullableDate));
      }
    }

    ~CMFNullableDatePicker()
    {
      MaskedInput.ValueChanged -= MaskedInput_ValueChanged;
      ButtonCalendar.Clicked -= ButtonCalendarOnClicked;
      this.PropertyChanged -= CMFNullableDatePicker_PropertyChanged;
    }

    private void MaskedInput_ValueChanged(object sender, Syncfusion.XForms.MaskedEdit.ValueChangedEventArgs eventArgs)
    {
      // A value that is not a string becomes null here and is handled as empty input.
      var rawValue = eventArgs.Value as string;

      if (string.IsNullOrEmpty(rawValue))
      {
        // Emptying the field sets the date to null, so it also raises DateChanged.
        ClearDate(false);
        return;
      }

      // With the default '_' prompt, text such as 12/0_/____ is unfinished, so the current date
      // stays until the last slot is filled.
      if (rawValue.ToCharArray().ToList().Contains(this.PromptChar))
      {
        return;
      }

      // Under the defaults, text such as 31/02 followed by any year fills the mask but fails here,
      // because February has no 31st, and it goes to the else branch.
      if (DateTime.TryParseExact(rawValue, Format, Culture, DateTimeStyles.AssumeLocal, out var date))
      {
        AssignDate(date, false);
      }
      else
      {
        ClearDate(true);
        OnInvalidDateEntered?.Invoke(this, new EventArgs());
      }
    }

    private async void ButtonCalendarOnClicked(object sender, EventArgs e)
    {
      // For a current year Y the prompt spans 1 January of Y-50 to 31 December of Y+50. It opens
      // on the current date, or on today when none is set.
      var r = await this.userDialogs.DatePromptAsync(new DatePromptConfig()
      {
        MinimumDate = new DateTime(DateTime.Today.Year - 50, 1, 1),
        MaximumDate = new DateTime(DateTime.Today.Year + 50, 12, 31),
        SelectedDate = NullableDate ?? DateTime.Today
      });

      if (r.Ok)
      {
        AssignDate(r.SelectedDate, true);
      }
    }

    private void UpdateDate()
    {
      if (!NullableDate.HasValue)
      {
        MaskedInput.Value = string.Empty;
        return;
      }

      MaskedInput.Value = NullableDate.Value.ToString(Format, Culture);
    }

    /// <summary>
    /// The flag only adds a second UpdateDate call, because the NullableDate setter already
    /// rewrites the masked text.
    /// </summary>
    public void ClearDate(bool updateMaskedInput = true)
    {
      NullableDate = null;

      if (updateMaskedInput)
      {
        UpdateDate();
      }
    }

    /// <summary>
    /// Also accepts null, which clears the date the same way ClearDate does; the flag works the
    /// same way here.
    /// </summary>
    public void AssignDate(DateTime? date, bool updateMaskedInput = true)
    {
      NullableDate = date;

      if (updateMaskedInput)
      {
        UpdateDate();
      }
    }
  }

  public class NullableDateChangedEventArgs : EventArgs
  {
    public DateTime? NewValue;

    public NullableDateChangedEventArgs(DateTime? value)
    {
      NewValue = value;
    }
  }
}
