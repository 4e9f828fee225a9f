/*
 * Tests the nullable date and time pickers, whose masked text, nullable value and prompt buttons
 * stay in step. A complete valid text sets the value and raises the change event, while an
 * impossible or empty text clears the value and a partial one leaves it alone. A value set from
 * code or a binding rewrites the text as dd/MM/yyyy or HH:mm. The prompt buttons go through a fake
 * IUserDialogs that records the config it was opened with and answers one day or one hour later,
 * so the picked value can be told apart from the starting one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ixlevan.CMF.Core.Controls;
using Xamarin.Forms;
using Xunit;

namespace Ixlevan.CMF.Core.Tests
{
    public class NullablePickerTests
    {
        /// <summary>
        /// xUnit makes a fresh test instance per test, so each test gets its own fake and its own
        /// recorded configs.
        /// </summary>
        private readonly Dialogs dialogs = new Dialogs();

        [Fact]
        public void TypedDateAndTimeSetTheBoundValuesAndBoundValuesSetTheText()
        {
            // Bindings need the started app's main thread (Forms.Init).
            _ = AndroidDevice.Activity;
            var model = new Model();
            var datePicker = new CMFNullableDatePicker(this.dialogs) { BindingContext = model };
            var timePicker = new CMFNullableTimePicker(this.dialogs) { BindingContext = model };
            // The test checks both directions, so these bindings must carry values from picker to
            // model as well as from model to picker.
            datePicker.SetBinding(CMFNullableDatePicker.NullableDateProperty, nameof(Model.Date));
            timePicker.SetBinding(CMFNullableTimePicker.NullableTimeProperty, nameof(Model.Time));
            var dates = new List<DateTime?>();
            var times = new List<TimeSpan?>();
            datePicker.DateChanged += (s, e) => dates.Add(e.NewValue);
            timePicker.TimeChanged += (s, e) => times.Add(e.NewValue);

            // Read day first: "05/03/2024" is 5 March 2024, as the asserts below expect.
            datePicker.MaskedInput.Value = "05/03/2024";
            timePicker.MaskedInput.Value = "09:30";

            Assert.Equal(new DateTime(2024, 3, 5), model.Date);
            Assert.Equal(new TimeSpan(9, 30, 0), model.Time);
            // Each typed text must raise exactly one change event carrying the new value.
            Assert.Equal(new DateTime?[] { new DateTime(2024, 3, 5) }, dates);
            Assert.Equal(new TimeSpan?[] { new TimeSpan(9, 30, 0) }, times);

            // The view model changes on the app's main thread, where bindings apply at once.
            Device.InvokeOnMainThreadAsync(() =>
            {
                model.Date = new DateTime(2024, 12, 25);
                model.Time = new TimeSpan(14, 7, 0);
            }).Wait();

            // Both parts are written with two digits: 25 December 2024 gives "25/12/2024" and 14 h
            // 7 min gives "14:07".
            Assert.Equal("25/12/2024", datePicker.MaskedInput.Value);
            Assert.Equal("14:07", timePicker.MaskedInput.Value);
        }

        /// <summary>
        /// "31/02/2024" and "09:75" are complete but impossible, so the values clear and each
        /// picker raises one invalid event. Empty text clears without an event. Underscores are
        /// unfilled mask slots, so the partial texts keep 1 Jan 2024 and 1 h and raise nothing.
        /// </summary>
        [Theory]
        [InlineData("31/02/2024", "09:75", true, true)]
        [InlineData("", "", true, false)]
        [InlineData("05/0_/____", "09:3_", false, false)]
        public void ImpossibleOrEmptyInputClearsAndIncompleteChangesNothing(string date, string time, bool cleared, bool invalid)
        {
            // Non-null starting values, so a cleared value (null) can be told apart from a kept
            // one.
            var datePicker = new CMFNullableDatePicker(this.dialogs) { NullableDate = new DateTime(2024, 1, 1) };
            var timePicker = new CMFNullableTimePicker(this.dialogs) { NullableTime = TimeSpan.FromHours(1) };
            int invalidDates = 0, invalidTimes = 0;
            datePicker.OnInvalidDateEntered += (s, e) => invalidDates++;
            timePicker.OnInvalidTimeEntered += (s, e) => invalidTimes++;

            datePicker.MaskedInput.Value = date;
            timePicker.MaskedInput.Value = time;

            Assert.Equal(cleared ? null : new DateTime(2024, 1, 1), datePicker.NullableDate);
            Assert.Equal(cleared ? null : TimeSpan.FromHours(1), timePicker.NullableTime);
            Assert.Equal(invalid ? 1 : 0, invalidDates);
            Assert.Equal(invalid ? 1 : 0, invalidTimes);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ButtonsOpenThePromptAtTheValueAndAssignThePickAsMaskText(bool ok)
        {
            // False makes the fake report the prompt as cancelled.
            this.dialogs.Ok = ok;
            var datePicker = new CMFNullableDatePicker(this.dialogs) { NullableDate = new DateTime(2024, 1, 1) };
            var timePicker = new CMFNullableTimePicker(this.dialogs) { NullableTime = TimeSpan.FromHours(1) };

            ((IButtonController)datePicker.ButtonCalendar).SendClicked();
            ((IButtonController)timePicker.ButtonTimePicker).SendClicked();

            // Each prompt must open at the picker's current value.
            Assert.Equal(new DateTime(2024, 1, 1), this.dialogs.DateConfig.SelectedDate);
            Assert.Equal(TimeSpan.FromHours(1), this.dialogs.TimeConfig.SelectedTime);
            // Confirmed: 1 Jan plus one day is 2 Jan 2024, written "02/01/2024", and 1 h plus one
            // hour is 2 h, written "02:00". Cancelled: values and texts stay as they were.
            Assert.Equal(ok ? new DateTime(2024, 1, 2) : new DateTime(2024, 1, 1), datePicker.NullableDate);
            Assert.Equal(ok ? "02/01/2024" : "01/01/2024", datePicker.MaskedInput.Value);
            Assert.Equal(TimeSpan.FromHours(ok ? 2 : 1), timePicker.NullableTime);
            Assert.Equal(ok ? "02:00" : "01:00", timePicker.MaskedInput.Value);
        }

        [Fact]
        public void ButtonsOpenThePromptAtTodayOrNowWhenEmpty()
        {
            // Taken before the clicks so the prompt's time can be bounded between this and the
            // time read after.
            var before = DateTime.Now.TimeOfDay;
            ((IButtonController)new CMFNullableDatePicker(this.dialogs).ButtonCalendar).SendClicked();
            ((IButtonController)new CMFNullableTimePicker(this.dialogs).ButtonTimePicker).SendClicked();

            Assert.Equal(DateTime.Today, this.dialogs.DateConfig.SelectedDate);
            Assert.InRange(this.dialogs.TimeConfig.SelectedTime.Value, before, DateTime.Now.TimeOfDay);
        }

        /// <summary>
        /// A page's view model with a date and a time.
        /// </summary>
        private sealed class Model : INotifyPropertyChanged
        {
            private DateTime? date;
            private TimeSpan? time;

            public event PropertyChangedEventHandler PropertyChanged;

            public DateTime? Date
            {
                get => this.date;
                set => this.Set(ref this.date, value);
            }

            public TimeSpan? Time
            {
                get => this.time;
                set => this.Set(ref this.time, value);
            }

            /// <summary>
            /// Stores the value and raises PropertyChanged on every set, even an unchanged one.
            /// CallerMemberName fills in the property's name, e.g. "Date".
            /// </summary>
            private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
            {
                field = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The app's dialogs: each prompt picks the day or the hour after the one it opens at.
        /// </summary>
        private sealed class Dialogs : IUserDialogs
        {
            public bool Ok { get; set; } = true;

            public DatePromptConfig DateConfig { get; private set; }

            public TimePromptConfig TimeConfig { get; private set; }

            public Task<DatePromptResult> DatePromptAsync(DatePromptConfig config)
            {
                this.DateConfig = config;
                // The picker has to open the prompt with a date, since Value throws
                // InvalidOperationException on an empty one.
                return Task.FromResult(new DatePromptResult(this.Ok, config.SelectedDate.Value.AddDays(1)));
            }

            public Task<TimePromptResult> TimePromptAsync(TimePromptConfig config)
            {
                this.TimeConfig = config;
                return Task.FromResult(new TimePromptResult(this.Ok, config.SelectedTime.Value.Add(TimeSpan.FromHours(1))));
            }
        }
    }
}
