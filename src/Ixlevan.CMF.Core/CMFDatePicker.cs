/*
 * Shows a three-column Syncfusion picker for month, day and year, and turns a DateTime to and from
 * its three-item selection. The constructor fills Month with three-letter month abbreviations from
 * the current culture, Year with eighty years around today, and Day with the current month's days.
 * It puts the three columns into Date, which is the ItemsSource. Months maps each abbreviation to
 * the full name, so a selected month can be parsed back. When a selection changes its month or
 * year, the day column is rebuilt and the day is clamped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Ixlevan.CMF.Core.Licensing;
using SfPickerXForms = Syncfusion.SfPicker.XForms;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Ixlevan.CMF.Core
{
	public class CMFDatePicker : SfPickerXForms.SfPicker
	{
		internal Dictionary<string, string> Months { get; set; }
		public ObservableCollection<object> Date { get; set; }
		internal ObservableCollection<object> Day { get; set; }
		internal ObservableCollection<object> Month { get; set; }
		internal ObservableCollection<object> Year { get; set; }
		public ObservableCollection<string> Headers { get; set; }

		public DateTime? SelectedDate
		{
			get
			{
				DateTime? returnValue;

				// The selection holds the month abbreviation, the day and the year as strings, and
				// only a full three-item selection gives a date. For example, {"Mar","05","2021"}
				// becomes new DateTime(2021, 3, 5).
				if ((SelectedItem as System.Collections.IList)?.Count == 3)
				{
					returnValue = new DateTime(GetColumnAsInt(2), GetMonthNumber(0), GetColumnAsInt(1));
				}
				else
				{
					returnValue = null;
				}

				return returnValue;
			}
			set
			{
				if (value != null)
				{
					// The days must be rebuilt for the new month and year before the day is
					// selected.
					PopulateDays(value.Value.Year, value.Value.Month);
					// Items are found by index, Month-1 and Day-1. The year is passed as a string
					// to match the Year items. For 29 February 2024, PopulateDays(2024, 2) gives
					// 29 days, so Day[28] is "29".
					this.SelectedItem = new ObservableCollection<object> { Month[value.Value.Month - 1], Day[value.Value.Day - 1], value.Value.Year.ToString() };
				}
				else
				{
					this.SelectedItem = null;
				}
			}
		}

		public CMFDatePicker()
		{
			LicenseVerifier.VerifyCMFLicensed();

			Months = new Dictionary<string, string>();

			Date = new ObservableCollection<object>();
			Day = new ObservableCollection<object>();
			Month = new ObservableCollection<object>();
			Year = new ObservableCollection<object>();

			PopulateDateCollection();

			PopulateHeaders();

			ItemsSource = Date;
			SelectionChanged += OnSelectionChanged;

			ShowFooter = true;
			ShowHeader = true;
			ShowColumnHeader = true;
		}

		private void PopulateHeaders()
		{
			Headers = new ObservableCollection<string>();

			if (Device.RuntimePlatform == Device.Android)
			{
				Headers.Add("MONTH");
				Headers.Add("DAY");
				Headers.Add("YEAR");
			}
			else
			{
				Headers.Add("Month");
				Headers.Add("Day");
				Headers.Add("Year");
			}

			HeaderText = "DATE PICKER";
			ColumnHeaderText = Headers;
		}

		private void OnSelectionChanged(object sender, SfPickerXForms.SelectionChangedEventArgs e)
		{
			UpdateDays(Date, e);
		}

		private void PopulateDateCollection()
		{
			var currentMonth = 1;
			while (currentMonth < 13)
			{
				// The check avoids a duplicate-key exception if two month names share their first
				// three letters. Month still gets every abbreviation. Substring(0, 3) needs every
				// month name to have at least three characters.
				if (!Months.ContainsKey(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentMonth).Substring(0, 3)))
				{
					Months.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentMonth).Substring(0, 3), CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentMonth));
				}
				Month.Add(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(currentMonth).Substring(0, 3));
				currentMonth += 1;
			}

			// The range runs from forty years back up to, but not including, forty years ahead:
			// eighty years. If today is in 2024, that is 1984 to 2063.
			var currentYear = DateTime.Today.AddYears(-40).Year;

			while (currentYear < DateTime.Today.AddYears(40).Year)
			{
				Year.Add(currentYear.ToString());
				currentYear += 1;
			}

			var currentDay = 1;
			// At first the day column matches the current month. The SelectedDate setter and
			// UpdateDays rebuild it later.
			while (currentDay <= DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month))
			{
				// Days are zero-padded, so 5 becomes "05", and GetColumnAsInt reads that back as
				// 5.
				Day.Add((currentDay < 10 ? "0" + currentDay.ToString() : currentDay.ToString()));
				currentDay += 1;
			}

			// Columns 0, 1 and 2 are month, day and year. Every index used in this class depends
			// on this order.
			Date.Add(Month);
			Date.Add(Day);
			Date.Add(Year);
		}

		public void UpdateDays(ObservableCollection<object> Date, SfPickerXForms.SelectionChangedEventArgs e)
		{
			// The work is posted to the main thread, so it runs after the SelectionChanged handler
			// has returned.
			Device.BeginInvokeOnMainThread(() =>
				{
					if (Date.Count == 3)
					{
						var updateDays = false;

						// Days are rebuilt only when the old and new selections both have three
						// items and their month or year differs. The first selection, made from
						// null, is left alone.
						if (e.OldValue != null && e.NewValue != null && (e.OldValue as ObservableCollection<object>).Count == 3 && (e.NewValue as ObservableCollection<object>).Count == 3)
						{
							if (!object.Equals((e.OldValue as System.Collections.IList)[0], (e.NewValue as System.Collections.IList)[0]))
							{
								updateDays = true;
							}

							if (!object.Equals((e.OldValue as System.Collections.IList)[2], (e.NewValue as System.Collections.IList)[2]))
							{
								updateDays = true;
							}
						}

						if (updateDays)
						{
							// Repopulate the days column with days of new selected month.
							var daysInMonth = new ObservableCollection<object>();

							// The abbreviation is mapped to the full name, which is then parsed
							// with "MMMM" to get the month number.
							var newMonth = DateTime.ParseExact(Months[(e.NewValue as System.Collections.IList)[0].ToString()], "MMMM", System.Globalization.CultureInfo.CurrentCulture).Month;

							var year = int.Parse((e.NewValue as System.Collections.IList)[2].ToString());

							var currentDay = 1;
							while (currentDay <= DateTime.DaysInMonth(year, newMonth))
							{
								daysInMonth.Add((currentDay < 10 ? "0" + currentDay.ToString() : currentDay.ToString()));
								currentDay += 1;
							}

							var previouslySelectedValue = new ObservableCollection<object>();

							foreach (var item in (e.NewValue as System.Collections.IList))
							{
								previouslySelectedValue.Add(item);
							}

							// Only refresh the collection if the count of days is > 0
							if (daysInMonth.Count > 0)
							{
								// After this, Date[1] is a new collection, separate from the one
								// held in Day.
								Date.RemoveAt(1);
								Date.Insert(1, daysInMonth);
							}

							if ((Date[1] as System.Collections.IList).Contains(previouslySelectedValue[1]))
							{
								SelectedItem = previouslySelectedValue; // Restore the last selected day into the picker
							}
							else
							{
								// If the old day no longer exists, the last day is used. For
								// example, "31" becomes "29" for February 2024 or "28" for
								// February 2023.
								previouslySelectedValue[1] = (Date[1] as System.Collections.IList)[(Date[1] as System.Collections.IList).Count - 1];
								SelectedItem = previouslySelectedValue;
							}
						}
					}
				});
		}

		private void PopulateDays(int year, int month)
		{
			// Day is cleared and refilled in place, so any column that holds this same collection
			// shows the new days.
			if (Day.Count > 0)
			{
				Day.Clear();
			}

			var currentDay = 1;

			while (currentDay <= DateTime.DaysInMonth(year, month))
			{
				Day.Add(currentDay < 10 ? "0" + currentDay : currentDay.ToString());
				currentDay += 1;
			}
		}

		public void ClearSelectedValue()
		{
			SelectedItem = null;
		}

		public int GetColumnAsInt(int index) => Convert.ToInt32((this.SelectedItem as System.Collections.IList)[index]);

		/// <summary>
		/// Finds the full month name for the selected abbreviation and parses it with "MMMM" in the
		/// current culture to get 1–12.
		/// </summary>
		public int GetMonthNumber(int index) => DateTime.ParseExact(Months[(SelectedItem as System.Collections.IList)[index] as string], "MMMM", System.Globalization.CultureInfo.CurrentCulture).Month;

	}
}
