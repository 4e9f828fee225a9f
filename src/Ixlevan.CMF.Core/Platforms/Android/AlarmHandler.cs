namespace Ixlevan.CMF.Core.Platforms.Android
{
  using global::Android.Content;

  [BroadcastReceiver(Enabled = true, Label = "Local Notifications Broadcast Receiver")]
  public class AlarmHandler : BroadcastReceiver
  {
    public override void OnReceive(Context context, Intent intent)
    {
      // Broadcasts without extras are ignored.
      if (intent?.Extras != null)
      {
        var title = intent.GetStringExtra("title");
        var message = intent.GetStringExtra("message");

        // Missing extras fall back to the values configured on the shared manager, or to 0 when no
        // shared manager exists yet (the app process was restarted since the alarm was set).
        var iconResource = intent.GetIntExtra("NotificationSmallIconResource", AndroidNotificationManager.Instance?.NotificationSmallIconResource ?? 0);
        var notificationId = intent.GetIntExtra("NotificationIdentifier", 0);
        var notificationDefault = intent.GetIntExtra("NotificationDefault", AndroidNotificationManager.Instance?.NotificationDefault ?? 0);

        var notificationLargeIconResource = 0;

        // The large icon extra is read only when there is no shared manager or it has a large icon
        // configured. Otherwise 0 stands for no large icon.
        if (AndroidNotificationManager.Instance == null || AndroidNotificationManager.Instance.NotificationLargeIconResource > 0)
        {
          notificationLargeIconResource = intent.GetIntExtra("NotificationLargeIconResource", AndroidNotificationManager.Instance?.NotificationLargeIconResource ?? 0);
        }

        // No notification is shown unless the small icon resource is positive.
        if (iconResource > 0)
        {
          // When no shared manager exists, one is built from the values carried by the intent.
          var notificationManager = AndroidNotificationManager.Instance
            ?? new AndroidNotificationManager(iconResource, notificationDefault, notificationLargeIconResource, null);

          notificationManager.Show(notificationId, title, message, null);
        }
      }
    }
  }
}
