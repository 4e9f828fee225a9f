/*
 * Presents a five-column date and time picker on top of SfPicker and converts its selection to and
 * from a DateTime. The constructor fills one collection per column and nests them in Date, which
 * becomes the ItemsSource. Column order is month, day, year, hour, minute, and every other method
 * relies on those indices. When the month or year changes, the day column is rebuilt to the new
 * month length and the selection is reapplied. Months maps the shortened month text shown in
 * column 0 back to a full name that can be parsed.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Linq;
using Ixlevan.CMF.Core.Licensing;
using System.Collections;
using Syncfusion.SfPicker.XForms;
using System.Globalization;
using SelectionChangedEventArgs = Syncfusion.SfPicker.XForms.SelectionChangedEventArgs;

namespace Ixlevan.CMF.Core
{
    public class CMFDateTimePicker : SfPicker
    {
        /// <summary>
        /// The key is the first three characters of the current culture's full month name, and the
        /// value is the full name. If two names share those three characters, only the first one is
        /// stored because of the ContainsKey check.
        /// </summary>
        internal Dictionary<string, string> Months { get; set; }
        public ObservableCollection<object> Date { get; set; }
        internal ObservableCollection<Object> Day { get; set; }
        internal ObservableCollection<Object> Month { get; set; }
        internal ObservableCollection<Object> Year { get; set; }
        internal ObservableCollection<Object> Hour, Minute;
        internal ObservableCollection<string> Headers { get; set; }

        /// <summary>
        /// The column collections must exist before PopulateDateCollection fills them. Date must
        /// also be filled before it is assigned as ItemsSource.
        /// </summary>
        public CMFDateTimePicker()
        {
            LicenseVerifier.VerifyCMFLicensed();
            Months = new Dictionary<string, string>();
            Date = new ObservableCollection<Object>();
            Day = new ObservableCollection<object>();
            Month = new ObservableCollection<object>();
            Year = new ObservableCollection<object>();
            Hour = new ObservableCollection<object>();
            Minute = new ObservableCollection<object>();
            PopulateDateCollection();
            PopulateHeaders();
            this.ItemsSource = Date;
            this.SelectionChanged += OnSelectionChanged;
            this.ShowFooter = true;
            this.ShowHeader = true;
            this.ShowColumnHeader = true;            
        }
        /// <summary>
        /// The column header order matches the column order in Date. Android gets upper-case labels
        /// and other platforms get title case.
        /// </summary>
        private void PopulateHeaders()
        {
            Headers = new ObservableCollection<string>();
            if (Device.RuntimePlatform == Device.Android)
            {
                Headers.Add("MONTH");
                Headers.Add("DAY");
                Headers.Add("YEAR");
                Headers.Add("HOUR");
                Headers.Add("MINUTE");
            }
            else
            {
                Headers.Add("Month");
                Headers.Add("Day");
                Headers.Add("Year");
                Headers.Add("Hour");
                Headers.Add("Minute");
            }
            this.HeaderText = "DATE PICKER";
            this.ColumnHeaderText = Headers;
        }
        void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateDays(Date, e);
        }

        private void PopulateDateCollection()
        {
            for (int i = 1; i < 13; i++)
            {
                if (!Months.ContainsKey(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i).Substring(0,3)))
                {
                    Months.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i).Substring(0,3), CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i)); 
                }                
                Month.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(i).Substring(0,3));
            }
            // The lower bound is inclusive and the upper bound is exclusive. For a current year Y,
            // this gives Y-40 through Y+39, which is 80 entries stored as strings.
            for (int i = DateTime.Today.AddYears(-40).Year; i < DateTime.Today.AddYears(40).Year; i++)
            {
                Year.Add(i.ToString());
            }
            // The first day list matches today's month. Days are zero-padded, "01" to "31", so
            // they compare equal to the lists that UpdateDays builds.
            for (int i = 1; i <= DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month); i++)
            {
                Day.Add(i < 10 ? "0" + i.ToString() : i.ToString());
            }
            // Hours are not padded ("0" to "23"), while minutes are ("00" to "59").
            // SelectedDateTime indexes both lists directly by value.
            for (int i = 0; i <= 23; i++)
            {
                Hour.Add(i.ToString());
            }
            for (int i = 0; i < 60; i++)
            {
                Minute.Add(i < 10 ? "0" + i.ToString() : i.ToString());
            }
            // The order of these adds fixes the indices 0 to 4 that UpdateDays, SelectedDateTime
            // and the column headers depend on.
            Date.Add(Month);
            Date.Add(Day);
            Date.Add(Year);
            Date.Add(Hour);
            Date.Add(Minute);
        }
        /// <summary>
        /// The Date parameter hides the property of the same name. The work is posted to the main
        /// thread, so the rebuild runs after this call returns.
        /// </summary>
        public void UpdateDays(ObservableCollection<Object> Date, SelectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {

                if (Date.Count == 5) // if month or year has changed.
                {
                    var changed = false;
                    // A first selection, where OldValue is null or empty, skips the rebuild.
                    if (e.OldValue != null && e.NewValue != null && e.OldValue is ObservableCollection<Object>
                        && (e.OldValue as ObservableCollection<Object>).Count > 0)
                    {
                        // Only a change at index 0 (month) or 2 (year) triggers a rebuild. Index 0 is
                        // used as a Months key and index 2 is parsed as a year.
                        if (!object.Equals((e.OldValue as IList)[2], (e.NewValue as IList)[2]))
                        {
                            changed = true;
                        }
                        if (!object.Equals((e.OldValue as IList)[0], (e.NewValue as IList)[0]))
                        {
                            changed = true;
                        }
                    }
                    if (changed)
                    {
                        ObservableCollection<Object> daysInMonth = new ObservableCollection<object>();
                        // The short key maps back to the full month name, which is parsed as
                        // "MMMM" under the current culture it was taken from.
                        var newMonth = DateTime.ParseExact(this.Months[(e.NewValue as IList)[0].ToString()], "MMMM", CultureInfo.CurrentCulture).Month;
                        var year = int.Parse((e.NewValue as IList)[2].ToString());
                        // For example, February of 2024 gives 29 entries, "01" to "29".
                        for (int i = 1; i <= DateTime.DaysInMonth(year, newMonth); i++)
                        {
                            daysInMonth.Add(i < 10 ? "0" + i.ToString() : i.ToString());
                        }
                        // The new selection is copied into a fresh collection so that it can be
                        // edited and assigned back as SelectedItem.
                        ObservableCollection<Object> SelectedValues = new ObservableCollection<object>();
                        foreach (var item in (e.NewValue as IList))
                        {
                            SelectedValues.Add(item);
                        }
                        if (daysInMonth.Count > 0)
                        {
                            // The column is replaced with remove and insert rather than edited in
                            // place. After this, Date[1] is no longer the same collection as the
                            // Day property.
                            Date.RemoveAt(1);
                            Date.Insert(1, daysInMonth);
                        }
                        // If the value at index 1 is absent from the rebuilt list, the last entry
                        // is selected instead. For example, "31" against a 30-entry list becomes
                        // "30".
                        if ((Date[1] as IList).Contains(SelectedValues[1]))
                        {
                            SelectedItem = SelectedValues;
                        }                        
                        else
                        {
                            SelectedValues[1] = (Date[1] as IList)[(Date[1] as IList).Count - 1];
                            SelectedItem = SelectedValues;
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Fills the Day collection in place for the given month. For example, year 2023 and month
        /// 4 give "01" to "30".
        /// </summary>
        void PopulateDays(int year, int month)
        {
            if (Day.Count > 0)
            {
                Day.Clear();
            }
            for (int i = 1; i <= DateTime.DaysInMonth(year, month); i++)
            {
                Day.Add(i < 10 ? "0" + i.ToString() : i.ToString());
            }
        }
        public void ClearSelectedValue()
        {
            this.SelectedItem = null;
        }
        /// <summary>
        /// The getter returns null unless SelectedItem holds exactly five values. Seconds are
        /// always 0.
        /// </summary>
        public DateTime? SelectedDateTime
        {
            get
            {
                int selectedItemsCount = (this.SelectedItem as IList)?.Count ?? 0;

                if (selectedItemsCount == 5)
                {
                    // The arguments follow column order: year from column 2, month from column 0,
                    // then day, hour and minute from columns 1, 3 and 4.
                    return new DateTime(GetColumnAsInt(2), GetMonthNumber(0), GetColumnAsInt(1), GetColumnAsInt(3), GetColumnAsInt(4), 0);
                }

                return null;

            }
            set
            {
                if (value.HasValue)
                {
                    // Day is refilled first so that Day[value.Value.Day - 1] has enough entries.
                    // For example, day 31 needs a 31-entry list.
                    PopulateDays(value.Value.Year, value.Value.Month);
                    // Month, Day, Hour and Minute are taken from their lists by index, so the
                    // values match the list text. The year is built as a new string and is not
                    // looked up in Year.
                    SelectedItem = new ObservableCollection<object> { Month[value.Value.Month - 1], Day[value.Value.Day - 1], value.Value.Year.ToString(), Hour[value.Value.Hour], Minute[value.Value.Minute] };
                }
                else
                {
                    SelectedItem = null;
                }
            }
        }
        /// <summary>
        /// The selected column values are strings. For example, Convert.ToInt32 turns "05" into 5.
        /// </summary>
        public int GetColumnAsInt(int index)
        {
            return Convert.ToInt32(((IList)this.SelectedItem)[index]);
        }
        public int GetMonthNumber(int index)
        {
            // The month text is a Months key, whose full name parses under the current culture it
            // was taken from.
            return DateTime.ParseExact(this.Months[((IList)this.SelectedItem)[index] as string], "MMMM", CultureInfo.CurrentCulture).Month;
        }
    }
}
