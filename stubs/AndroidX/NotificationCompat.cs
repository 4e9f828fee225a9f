// Stand-in for AndroidX.Core: AndroidX.Core.App's NotificationCompat.Builder (builds a
// Notification for a channel) and NotificationManagerCompat (cancels through the device's
// NotificationManager).
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            private readonly Notification notification = new Notification();
            private readonly List<Notification.Action> actions = new List<Notification.Action>();

            public Builder(Context context, string channelId)
            {
                this.notification.ChannelId = channelId;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                this.notification.ContentIntent = intent;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                this.notification.Extras.Put(Notification.ExtraTitle, title);
                return this;
            }

            public Builder SetContentText(string text)
            {
                this.notification.Extras.Put(Notification.ExtraText, text);
                return this;
            }

            public Builder SetDefaults(int defaults)
            {
                this.notification.Defaults = defaults;
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon)
            {
                this.notification.LargeIcon = icon;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                this.notification.Icon = icon;
                return this;
            }

            public Builder AddAction(int icon, string title, PendingIntent intent)
            {
                this.actions.Add(new Notification.Action(icon, title, intent));
                return this;
            }

            /// <summary>
            /// Each call gives back the same Notification object, so setters called after Build
            /// change notifications already built, unlike AndroidX, whose Build makes a new
            /// Notification every time.
            /// </summary>
            public Notification Build()
            {
                this.notification.Actions = this.actions.ToArray();
                return this.notification;
            }
        }
    }

    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly NotificationManager manager;

        private NotificationManagerCompat(Context context)
        {
            this.manager = (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat(context);

        public void Cancel(int id) => this.manager.Cancel(id);
    }
}
