/*
 * Contract for notifications keyed by an integer identifier, covering initialisation, sending with
 * an optional time and buttons, receiving, and cancelling by that same identifier, plus a received
 * event.
 */
using System;
using System.Collections.Generic;

namespace Ixlevan.CMF.Core
{
    public interface INotificationManager
    {
        event EventHandler NotificationReceived;
        void Initialize();

        void SendNotification(int identifier, string title, string message, DateTime? notifyTime = null, IEnumerable<NotificationButton> notificationButtons = null);
        void ReceiveNotification(int identifier, string title, string message);

        void CancelNotification(int identifier);
    }
}
