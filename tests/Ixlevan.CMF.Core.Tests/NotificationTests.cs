/*
 * Exercises the Android notification manager against the platform's notification and alarm
 * services. Sending with no time posts at once. Sending with a time schedules an alarm whose
 * broadcast to AlarmHandler posts later, and cancelling removes either kind. Tapping a
 * notification's body or button starts the activity with extras that GetNotificationEventArgs
 * turns back into event args. Every test but the first shares one lazily made static manager, and
 * the by-name orderer runs the restart test before any manager exists.
 */
using System;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Ixlevan.CMF.Core.Platforms.Android;
using Xunit;

namespace Ixlevan.CMF.Core.Tests
{
    [TestCaseOrderer("Ixlevan.CMF.Core.Tests.ByNameOrderer", "Ixlevan.CMF.Core.Tests")]
    public class NotificationTests
    {
        /// <summary>
        /// Static so it outlives the per-test instances xUnit creates, letting later tests reuse
        /// the same manager.
        /// </summary>
        private static AndroidNotificationManager manager;

        /// <summary>
        /// The app's manager, made by the first test that uses it, after the alarm of a restarted
        /// app (the first test by name) met no manager.
        /// </summary>
        private static AndroidNotificationManager Manager => manager ??= new AndroidNotificationManager(7, 3, 9, typeof(Activity));

        private static NotificationManager Device => AndroidDevice.Service<NotificationManager>(Context.NotificationService);

        private static AlarmManager Alarms => AndroidDevice.Service<AlarmManager>(Context.AlarmService);

        /// <summary>
        /// Returns null when no active notification has the id, which the tests read as not posted
        /// yet or removed.
        /// </summary>
        private static Notification Posted(int id) => Device.GetActiveNotifications().FirstOrDefault(n => n.Id == id)?.Notification;

        /// <summary>
        /// Taps the notification's body or button and reads the intent the app's activity is
        /// started with.
        /// </summary>
        private static NotificationEventArgs Tapped(PendingIntent intent)
        {
            // Send fires the pending intent, and the last entry in StartedIntents is taken as the
            // activity start this tap caused.
            intent.Send();
            return AndroidNotificationManager.GetNotificationEventArgs(Application.Context.PackageManager.StartedIntents.Last());
        }

        [Fact]
        public void AnAlarmAfterTheAppRestartedShowsTheNotification()
        {
            // No manager exists yet, so the handler has only the intent's extras to build the
            // notification from.
            Assert.Null(AndroidNotificationManager.Instance);
            var intent = new Intent(Application.Context, typeof(AlarmHandler))
                .PutExtra(AndroidNotificationManager.NotificationTitle, "Restarted")
                .PutExtra(AndroidNotificationManager.NotificationIdentifierText, 6)
                .PutExtra(AndroidNotificationManager.NotificationSmallIconResourceText, 7)
                .PutExtra(AndroidNotificationManager.NotificationLargeIconResourceText, 9)
                .PutExtra(AndroidNotificationManager.NotificationDefaultText, 3);

            // CancelCurrent drops any earlier pending broadcast with request code 6 before this
            // one is sent.
            PendingIntent.GetBroadcast(Application.Context, 6, intent, PendingIntentFlags.CancelCurrent).Send();

            Assert.Equal("Restarted", Posted(6).Extras.GetString(Notification.ExtraTitle));
            // The same (3, 7, 9) that posts through the shared manager show, so a notification
            // raised from extras alone looks like one sent through the manager.
            Assert.Equal((3, 7, 9), (Posted(6).Defaults, Posted(6).Icon, Posted(6).LargeIcon.ResourceId));
        }

        [Fact]
        public void SendingWithoutATimePostsTheNotificationWithItsActions()
        {
            Manager.SendNotification(1, "Title", "Message", null, new[]
            {
                new NotificationButton { Label = "Yes", Data = "d1" },
                new NotificationButton { Label = "No", Data = "d2" },
            });

            var notification = Posted(1);
            Assert.Equal("Title", notification.Extras.GetString(Notification.ExtraTitle));
            Assert.Equal("Message", notification.Extras.GetString(Notification.ExtraText));
            Assert.Equal((3, 7, 9), (notification.Defaults, notification.Icon, notification.LargeIcon.ResourceId));
            Assert.Equal(new[] { "Yes", "No" }, notification.Actions.Select(a => a.Title));
            // Id 12 is sent twice with different button data, and the tap must carry "e1". So a
            // repost replaces the earlier button intent rather than keeping the stale "e0".
            Manager.SendNotification(12, "Second", "Other", null, new[] { new NotificationButton { Label = "Yes", Data = "e0" } });
            Manager.SendNotification(12, "Second", "Other", null, new[] { new NotificationButton { Label = "Yes", Data = "e1" } });
            var tapped = Tapped(Posted(12).Actions[0].ActionIntent);
            Assert.Equal((12, "Second", "Other", "Yes", "e1"), (tapped.Id, tapped.Title, tapped.Message, tapped.Action, tapped.Data));
            // Notification 1's own button and body intents still carry its data after id 12 was
            // posted, so intents of different notifications stay apart.
            tapped = Tapped(notification.Actions[0].ActionIntent);
            Assert.Equal((1, "Yes", "d1"), (tapped.Id, tapped.Action, tapped.Data));
            tapped = Tapped(notification.ContentIntent);
            // A body tap has no button behind it, so Action is null while the title and message
            // still come through.
            Assert.Equal((1, "Title", "Message", null), (tapped.Id, tapped.Title, tapped.Message, tapped.Action));
            Assert.Null(AndroidNotificationManager.GetNotificationEventArgs(null));
        }

        [Fact]
        public void SendingWithATimeShowsTheNotificationWhenTheAlarmIsDue()
        {
            // Due one second ahead, so Posted(2) must still be null right after the call.
            Manager.SendNotification(2, "Later", "Soon", DateTime.Now.AddSeconds(1));

            Assert.Null(Posted(2));
            // Exactly one alarm carries id 2, and it also carries small icon 7, so the handler can
            // post it without asking the manager.
            Assert.Single(Alarms.Scheduled, p => p.Intent.GetIntExtra(AndroidNotificationManager.NotificationIdentifierText, 0) == 2
                && p.Intent.GetIntExtra(AndroidNotificationManager.NotificationSmallIconResourceText, 0) == 7);
            // Polls at most 100 times 50 ms, about five seconds, and stops as soon as notification
            // 2 appears.
            for (int i = 0; i < 100 && Posted(2) == null; i++)
            {
                Thread.Sleep(50);
            }

            Assert.Equal("Later", Posted(2).Extras.GetString(Notification.ExtraTitle));
            // After the alarm has fired, it is no longer listed as scheduled.
            Assert.Empty(Alarms.Scheduled);
        }

        [Fact]
        public void CancellingRemovesTheAlarmAndTheNotification()
        {
            Manager.SendNotification(3, "Later", "Never", DateTime.Now.AddHours(1));
            Manager.SendNotification(4, "Now", "Shown");

            // Id 3 exists only as an alarm and id 4 only as a posted notification, so the two
            // cancels cover both kinds.
            Manager.CancelNotification(3);
            Manager.CancelNotification(4);

            Assert.Empty(Alarms.Scheduled);
            Assert.Null(Posted(4));
        }

        [Fact]
        public void ReceivingRaisesNotificationReceived()
        {
            NotificationEventArgs received = null;
            // The handler casts the plain event args to NotificationEventArgs. The assertion right
            // after ReceiveNotification expects the event to have been raised before that call
            // returns.
            Manager.NotificationReceived += (s, e) => received = (NotificationEventArgs)e;

            Manager.ReceiveNotification(5, "Title", "Message");

            Assert.Equal((5, "Title", "Message"), (received.Id, received.Title, received.Message));
        }
    }
}
