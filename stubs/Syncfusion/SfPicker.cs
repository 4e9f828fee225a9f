// Stand-in for Syncfusion's SfPicker (Syncfusion.SfPicker.XForms): a Xamarin.Forms view holding
// its columns (ItemsSource), the selected item and its header settings; a new selection raises
// SelectionChanged with the old and the new value. It draws nothing.
using System;
using Xamarin.Forms;

namespace Syncfusion.SfPicker.XForms
{
    public class SfPicker : View
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfPicker));

        /// <summary>
        /// With no touch selection in this stub, a selection changes only through SelectedItem, and
        /// each change, whether by code or by binding, raises SelectionChanged here.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfPicker), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                    ((SfPicker)bindable).SelectionChanged?.Invoke(bindable, new SelectionChangedEventArgs(oldValue, newValue)));

        public static readonly BindableProperty ShowHeaderProperty =
            BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(SfPicker), true);

        public static readonly BindableProperty ShowFooterProperty =
            BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPicker), false);

        public static readonly BindableProperty ShowColumnHeaderProperty =
            BindableProperty.Create(nameof(ShowColumnHeader), typeof(bool), typeof(SfPicker), false);

        public static readonly BindableProperty HeaderTextProperty =
            BindableProperty.Create(nameof(HeaderText), typeof(string), typeof(SfPicker));

        public static readonly BindableProperty ColumnHeaderTextProperty =
            BindableProperty.Create(nameof(ColumnHeaderText), typeof(object), typeof(SfPicker));

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public object ItemsSource
        {
            get => this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => this.GetValue(SelectedItemProperty);
            set => this.SetValue(SelectedItemProperty, value);
        }

        public bool ShowHeader
        {
            get => (bool)this.GetValue(ShowHeaderProperty);
            set => this.SetValue(ShowHeaderProperty, value);
        }

        public bool ShowFooter
        {
            get => (bool)this.GetValue(ShowFooterProperty);
            set => this.SetValue(ShowFooterProperty, value);
        }

        public bool ShowColumnHeader
        {
            get => (bool)this.GetValue(ShowColumnHeaderProperty);
            set => this.SetValue(ShowColumnHeaderProperty, value);
        }

        public string HeaderText
        {
            get => (string)this.GetValue(HeaderTextProperty);
            set => this.SetValue(HeaderTextProperty, value);
        }

        public object ColumnHeaderText
        {
            get => this.GetValue(ColumnHeaderTextProperty);
            set => this.SetValue(ColumnHeaderTextProperty, value);
        }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object oldValue, object newValue)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
