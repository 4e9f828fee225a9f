/*
 * Posts Android notifications at once or at a set time, and turns the intents they launch back
 * into event data. The constructor stores icons, defaults and the activity type, then Initialize
 * creates the channel and makes the first instance the static Instance. SendNotification either
 * calls Show or schedules an alarm broadcast to AlarmHandler carrying id, title, message and icon
 * settings. Show builds pending intents whose extras GetNotificationEventArgs reads back later.
 * CancelNotification rebuilds the alarm's pending intent to cancel it and removes any posted
 * notification with that id.
 */
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.Core.App;
using Ixlevan.CMF.Core.Platforms.Android;
using System;
using System.Collections.Generic;
using Serilog;
using Android.Graphics;

namespace Ixlevan.CMF.Core
{
    public class AndroidNotificationManager : INotificationManager
    {
        /// <summary>
        /// Channel id used both for the channel created here and by every builder in Show, so
        /// posted notifications land in that channel.
        /// </summary>
        const string channelId = "default";
        const string channelName = "Default";
        const string channelDescription = "The default channel for notifications.";
        /// <summary>
        /// Extra keys written by SendNotification and Show and read back by
        /// GetNotificationEventArgs; they are public, so other classes can use the same keys.
        /// </summary>
        public const string NotificationTitle = "title";
        public const string NotificationMessage = "message";
        public const string NotificationData = "data";
        public const string NotificationAction = "action";
        public const string NotificationSmallIconResourceText = "NotificationSmallIconResource";
        public const string NotificationLargeIconResourceText = "NotificationLargeIconResource";
        public const string NotificationIdentifierText = "NotificationIdentifier";
        public const string NotificationDefaultText = "NotificationDefault";
        public const string NotificationText = "Notification";
        protected readonly ILogger logger = Log.Logger;

        /// <summary>
        /// Set by CreateNotificationChannel. SendNotification checks it, so an instance that didn't
        /// become Instance still creates the channel and fetches its manager before use.
        /// </summary>
        bool channelInitialized = false;
        internal int NotificationSmallIconResource;
        internal int NotificationLargeIconResource;
        internal int NotificationDefault;
        private readonly Type NotificationPendingIntentActionType;

        /// <summary>
        /// Assigned only in CreateNotificationChannel; Show needs it set before it can post.
        /// </summary>
        NotificationManager manager;

        /// <summary>
        /// Holds the first instance whose Initialize ran; later instances leave it unchanged.
        /// </summary>
        public static AndroidNotificationManager Instance { get; private set; }

        public AndroidNotificationManager(int smallIcon, int notificationsDefault, int largeIcon = 0, Type notificationPendingIntentActionType = null)
        {
            NotificationSmallIconResource = smallIcon;
            NotificationLargeIconResource = largeIcon;
            NotificationDefault = notificationsDefault;
            NotificationPendingIntentActionType = notificationPendingIntentActionType;

            // Runs after the icon and defaults fields are set, so the channel follows
            // NotificationDefault.
            Initialize();
        }

        /// <summary>
        /// Returns null unless the intent has a non-empty Notification extra, which Show sets to
        /// "CMF" on body and button intents. A missing id reads as 0 and missing strings as null;
        /// only button intents carry Action and Data.
        /// </summary>
        public static NotificationEventArgs GetNotificationEventArgs(Intent intent)
        {
            if (string.IsNullOrEmpty(intent?.GetStringExtra(NotificationText)))
            {
                return null;
            }

            int id = intent.GetIntExtra(NotificationIdentifierText, 0);
            string title = intent.GetStringExtra(NotificationTitle);
            string message = intent.GetStringExtra(NotificationMessage);
            string data = intent.GetStringExtra(NotificationData);
            string action = intent.GetStringExtra(NotificationAction);

            return new NotificationEventArgs()
            {
                Id = id,
                Action = action,
                Title = title,
                Message = message,
                Data = data
            };
        }

        public void Initialize()
        {
            // Only the first instance creates the channel here; any later instance relies on
            // SendNotification to create it.
            if (Instance == null)
            {
                CreateNotificationChannel();
                Instance = this;
            }
        }

        public event EventHandler NotificationReceived;

        public void ReceiveNotification(int id, string title, string message)
        {
            var args = new NotificationEventArgs
            {
                Id = id,
                Title = title,
                Message = message,
            };
            // Raised with a null sender; Data and Action stay unset on this path.
            NotificationReceived?.Invoke(null, args);
        }

        public void SendNotification(int id, string title, string message, DateTime? notifyTime = null, IEnumerable<NotificationButton> notificationButtons = null)
        {
            if (!channelInitialized)
            {
                CreateNotificationChannel();
            }

            // A time schedules an alarm broadcast instead of posting now; notificationButtons are
            // used only on the immediate path.
            if (notifyTime != null)
            {
                Intent notificationIntent = new Intent(Application.Context, typeof(AlarmHandler));
                notificationIntent.PutExtra(NotificationTitle, title);
                notificationIntent.PutExtra(NotificationMessage, message);
                notificationIntent.PutExtra(NotificationIdentifierText, id);
                // The icons and defaults go along, so that AlarmHandler can build a manager from
                // them when the app process was restarted and no shared manager exists.
                notificationIntent.PutExtra(NotificationSmallIconResourceText, NotificationSmallIconResource);
                notificationIntent.PutExtra(NotificationLargeIconResourceText, NotificationLargeIconResource);
                notificationIntent.PutExtra(NotificationDefaultText, NotificationDefault);

                // Request code id with CancelCurrent means scheduling the same id again cancels
                // the earlier pending intent, so its alarm no longer fires and the new extras
                // apply.
                PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, notificationIntent, PendingIntentFlags.CancelCurrent);
                var alarmTime = GetNotifyTime(notifyTime.Value);

                AlarmManager alarmManager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
                // RtcWakeup takes wall-clock milliseconds since the Unix epoch, as GetNotifyTime
                // returns, and wakes the device when due.
                alarmManager.Set(AlarmType.RtcWakeup, alarmTime, pendingIntent);
            }
            else
            {
                Show(id, title, message, notificationButtons);
            }
        }

        public void CancelNotification(int id)
        {
            // Same component and request code id as in SendNotification, so this matches the
            // scheduled pending intent; extras take no part in that matching.
            Intent notificationIntent = new Intent(Application.Context, typeof(AlarmHandler));
            PendingIntent pendingIntent = PendingIntent.GetBroadcast(Application.Context, id, notificationIntent, PendingIntentFlags.UpdateCurrent);

            //Removing the scheduled alarm
            AlarmManager alarmManager = Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
            alarmManager.Cancel(pendingIntent);

            //Removing the notification from the notification area if its present
            NotificationManagerCompat notificationManagerCompat = NotificationManagerCompat.From(Application.Context);
            notificationManagerCompat.Cancel(id);
        }

        void CreateNotificationChannel()
        {
            manager = (NotificationManager)Application.Context.GetSystemService(Context.NotificationService);

            // Channels exist from API 26 (O); below it only manager is fetched, and the builder's
            // SetDefaults decides sound and vibration.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                var channelNameJava = new Java.Lang.String(channelName);

                var channel = new NotificationChannel(channelId, channelNameJava, NotificationImportance.Default)
                {
                    Description = channelDescription
                };

                // From API 26 the channel's settings, not SetDefaults, decide vibration, so bit
                // value 2 of NotificationDefault is mirrored onto the channel.
                if ((NotificationDefault & 2) != 0)
                {
                    // The pattern starts with the off delay, so this vibrates at once for one second.
                    channel.SetVibrationPattern(new long[] { 0, 1000 });
                    channel.EnableVibration(true);
                }

                manager.CreateNotificationChannel(channel);
            }

            channelInitialized = true;
        }

        long GetNotifyTime(DateTime notifyTime)
        {
            // A time of unspecified kind is taken as local; a UTC time passes unchanged.
            DateTime utcTime = TimeZoneInfo.ConvertTimeToUtc(notifyTime);
            // Seconds from DateTime.MinValue to 1970-01-01, which is 62,135,596,800; subtracting
            // them turns ticks since year 1 into ticks since the epoch.
            double epochDiff = (new DateTime(1970, 1, 1) - DateTime.MinValue).TotalSeconds;
            // Example: 1970-01-01 00:00:10 UTC leaves 100,000,000 ticks, and dividing by 10,000
            // ticks per millisecond gives 10,000.
            return utcTime.AddSeconds(-epochDiff).Ticks / 10000; // milliseconds
        }

        /// <summary>
        /// Expects CreateNotificationChannel to have set manager. Any failure while building or
        /// posting is logged and swallowed, so callers get no exception.
        /// </summary>
        public void Show(int id, string title, string message, IEnumerable<NotificationButton> notificationButtons = null)
        {
            try
            {
                // Like the buttons' intents, the body's names the activity and carries the extras
                // that GetNotificationEventArgs reads; without an activity type a tap opens nothing.
                Intent intent = NotificationPendingIntentActionType != null ? new Intent(Application.Context, NotificationPendingIntentActionType) : new Intent();
                intent.PutExtra(NotificationIdentifierText, id);
                intent.PutExtra(NotificationText, "CMF");
                intent.PutExtra(NotificationTitle, title);
                intent.PutExtra(NotificationMessage, message);

                // The body's request code is id * 100 and the buttons' follow it, as their intents
                // name the same activity and would otherwise share one pending intent.
                var pendingIntent = PendingIntent.GetActivity(Application.Context, id * 100, intent, PendingIntentFlags.UpdateCurrent);

                var builder = new NotificationCompat.Builder(Application.Context, channelId)
                  .SetContentIntent(pendingIntent)
                  .SetContentTitle(title)
                  .SetContentText(message)
                  .SetDefaults(NotificationDefault);

                // Resource ids of zero or below mean no icon, and the builder is left without one.
                if (NotificationLargeIconResource > 0)
                {
                    builder = builder.SetLargeIcon(BitmapFactory.DecodeResource(Application.Context.Resources, NotificationLargeIconResource));
                }

                if (NotificationSmallIconResource > 0)
                {
                    builder = builder.SetSmallIcon(NotificationSmallIconResource);
                }

                // Button request codes start at id * 100 + 1; for example id 3 with two buttons
                // gives 300 for the body, then 301 and 302.
                int actionId = 1;
                if (notificationButtons != null)
                {
                    foreach (NotificationButton button in notificationButtons)
                    {
                        // NewTask with ClearTask starts the activity in a fresh task, clearing any
                        // activities already in that task.
                        var actionIntent = new Intent(Application.Context, NotificationPendingIntentActionType)
                               .SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask)
                               .PutExtra(NotificationIdentifierText, id)
                               .PutExtra(NotificationText, "CMF")
                               .PutExtra(NotificationTitle, title)
                               .PutExtra(NotificationMessage, message)
                               .PutExtra(NotificationAction, button.Label)
                               .PutExtra(NotificationData, button.Data);

                        // UpdateCurrent gives a notification posted again with its id the new extras.
                        var actionPendingIntent = PendingIntent.GetActivity(Application.Context, id * 100 + actionId, actionIntent, PendingIntentFlags.Immutable | PendingIntentFlags.UpdateCurrent);

                        // The button's label is both the action's text and the Action extra that
                        // GetNotificationEventArgs reads back.
                        builder = builder.AddAction(0, button.Label, actionPendingIntent);
                        actionId++;
                    }
                }

                Notification notification = builder.Build();

                // Posting again with the same id replaces the notification already shown under it.
                manager.Notify(id, notification);
            }
            catch (Exception ex)
            {
                // ex.Message is passed as the Serilog message template; the second argument is a
                // property value, not text added to the message.
                logger?.Error(ex.Message, "AndroidNotificationManager - Show");
            }
        }
    }
}
