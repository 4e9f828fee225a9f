// Stand-in for Acr.UserDialogs: IUserDialogs with its date and time prompts, their configs and
// results. The app hands in the implementation that shows the prompts.
using System;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task<DatePromptResult> DatePromptAsync(DatePromptConfig config);

        Task<TimePromptResult> TimePromptAsync(TimePromptConfig config);
    }

    public class DatePromptConfig
    {
        public DateTime? MinimumDate { get; set; }

        public DateTime? MaximumDate { get; set; }

        public DateTime? SelectedDate { get; set; }
    }

    public class DatePromptResult
    {
        public DatePromptResult(bool ok, DateTime selectedDate)
        {
            this.Ok = ok;
            this.SelectedDate = selectedDate;
        }

        public bool Ok { get; }

        public DateTime SelectedDate { get; }
    }

    public class TimePromptConfig
    {
        public int MinuteInterval { get; set; } = 1;

        public TimeSpan? SelectedTime { get; set; }

        public bool? Use24HourClock { get; set; }
    }

    public class TimePromptResult
    {
        public TimePromptResult(bool ok, TimeSpan selectedTime)
        {
            this.Ok = ok;
            this.SelectedTime = selectedTime;
        }

        public bool Ok { get; }

        public TimeSpan SelectedTime { get; }
    }
}
