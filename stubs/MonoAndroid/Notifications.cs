// Stand-in for Mono.Android: Android.App's notifications, pending intents and alarms. The
// NotificationManager keeps its channels and the posted notifications (one per id; on API 26 and
// later only those whose channel exists are posted); a PendingIntent is one per kind, request code
// and filter-equal intent, as on a device; the AlarmManager keeps one alarm per pending intent and
// when it is due sends it: a broadcast reaches a new instance of the intent's BroadcastReceiver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.App
{
    public enum NotificationImportance
    {
        Default = 3,
    }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance)
        {
            this.Id = id;
            this.Name = name?.ToString();
        }

        public string Id { get; }

        public string Name { get; internal set; }

        public string Description { get; set; }

        public void SetVibrationPattern(long[] vibrationPattern)
        {
        }

        public void EnableVibration(bool vibration)
        {
        }
    }

    public partial class Notification : Java.Lang.Object
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";

        public string ChannelId { get; internal set; }

        public Bundle Extras { get; } = new Bundle();

        public int Defaults { get; internal set; }

        public int Icon { get; internal set; }

        public Bitmap LargeIcon { get; internal set; }

        public PendingIntent ContentIntent { get; internal set; }

        public Action[] Actions { get; internal set; } = new Action[0];

        public partial class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent)
            {
                this.Title = title;
                this.ActionIntent = intent;
            }

            public string Title { get; }

            public PendingIntent ActionIntent { get; }
        }
    }

    public partial class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(int id, Notification notification)
        {
            this.Id = id;
            this.Notification = notification;
        }

        public int Id { get; }

        public Notification Notification { get; }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        private readonly object locker = new object();
        private readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        private readonly SortedDictionary<int, Notification> posted = new SortedDictionary<int, Notification>();

        /// <summary>
        /// Creates the channel; for an existing id only its name and description change.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (this.locker)
            {
                if (this.channels.TryGetValue(channel.Id, out var existing))
                {
                    existing.Name = channel.Name;
                    existing.Description = channel.Description;
                    return;
                }

                this.channels[channel.Id] = channel;
            }
        }

        /// <summary>
        /// Posts the notification, replacing one posted with the same id. From API 26 a
        /// notification whose channel does not exist is dropped.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            lock (this.locker)
            {
                if ((int)Build.VERSION.SdkInt >= 26 && !this.channels.ContainsKey(notification.ChannelId ?? string.Empty))
                {
                    return;
                }

                this.posted[id] = notification;
            }
        }

        public void Cancel(int id)
        {
            lock (this.locker)
            {
                this.posted.Remove(id);
            }
        }

        public StatusBarNotification[] GetActiveNotifications()
        {
            lock (this.locker)
            {
                return this.posted.Select(pair => new StatusBarNotification(pair.Key, pair.Value)).ToArray();
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        CancelCurrent = 0x10000000,
        UpdateCurrent = 0x08000000,
        Immutable = 0x04000000,
    }

    public sealed partial class PendingIntent : Java.Lang.Object
    {
        private static readonly List<PendingIntent> Active = new List<PendingIntent>();

        private readonly bool isBroadcast;
        private readonly int requestCode;

        private PendingIntent(Context context, bool isBroadcast, int requestCode, Intent intent)
        {
            this.Context = context;
            this.isBroadcast = isBroadcast;
            this.requestCode = requestCode;
            this.Intent = new Intent(intent);
        }

        public Context Context { get; }

        /// <summary>
        /// The intent it sends (the device's record; an app cannot read it back).
        /// </summary>
        public Intent Intent { get; }

        public bool IsCancelled { get; private set; }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(context, true, requestCode, intent, flags);

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            Get(context, false, requestCode, intent, flags);

        public void Cancel()
        {
            lock (Active)
            {
                this.IsCancelled = true;
                Active.Remove(this);
            }
        }

        /// <summary>
        /// Sends the intent: a broadcast reaches a new instance of its receiver; an activity is
        /// started. A cancelled pending intent sends nothing.
        /// </summary>
        public void Send()
        {
            if (this.IsCancelled)
            {
                return;
            }

            if (!this.isBroadcast)
            {
                this.Context.StartActivity(new Intent(this.Intent));
            }
            else if (this.Intent.ComponentType != null && typeof(BroadcastReceiver).IsAssignableFrom(this.Intent.ComponentType))
            {
                var receiver = (BroadcastReceiver)Activator.CreateInstance(this.Intent.ComponentType);
                receiver.OnReceive(this.Context, new Intent(this.Intent));
            }
        }

        /// <summary>
        /// The pending intent already made for the same kind, request code and filter-equal
        /// intent, unless CancelCurrent cancels it first; UpdateCurrent gives it the new extras.
        /// </summary>
        private static PendingIntent Get(Context context, bool isBroadcast, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            lock (Active)
            {
                var existing = Active.FirstOrDefault(p => p.isBroadcast == isBroadcast && p.requestCode == requestCode && p.Intent.FilterEquals(intent));
                if (existing != null && flags.HasFlag(PendingIntentFlags.CancelCurrent))
                {
                    existing.Cancel();
                    existing = null;
                }

                if (existing != null)
                {
                    if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                    {
                        existing.Intent.ReplaceExtras(intent);
                    }

                    return existing;
                }

                var pendingIntent = new PendingIntent(context, isBroadcast, requestCode, intent);
                Active.Add(pendingIntent);
                return pendingIntent;
            }
        }
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
    }

    public partial class AlarmManager : Java.Lang.Object
    {
        private readonly Dictionary<PendingIntent, Timer> alarms = new Dictionary<PendingIntent, Timer>();

        /// <summary>
        /// The pending intents with an alarm set.
        /// </summary>
        public IReadOnlyCollection<PendingIntent> Scheduled
        {
            get
            {
                lock (this.alarms)
                {
                    return this.alarms.Keys.Where(p => !p.IsCancelled).ToList();
                }
            }
        }

        /// <summary>
        /// Sets an alarm at the wall-clock time (milliseconds since 1970 UTC), replacing the
        /// pending intent's earlier alarm; when due, the pending intent is sent.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (this.alarms)
            {
                this.Cancel(operation);
                var due = TimeSpan.FromMilliseconds(Math.Max(0, triggerAtMillis - DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()));
                var timer = new Timer(_ => this.Deliver(operation));
                this.alarms[operation] = timer;
                timer.Change(due, Timeout.InfiniteTimeSpan);
            }
        }

        public void Cancel(PendingIntent operation)
        {
            lock (this.alarms)
            {
                if (this.alarms.Remove(operation, out var timer))
                {
                    timer.Dispose();
                }
            }
        }

        private void Deliver(PendingIntent operation)
        {
            lock (this.alarms)
            {
                if (!this.alarms.Remove(operation, out var timer))
                {
                    return;
                }

                timer.Dispose();
            }

            operation.Send();
        }
    }
}
