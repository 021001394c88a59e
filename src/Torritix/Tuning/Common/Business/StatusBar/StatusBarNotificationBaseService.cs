/*
 * Delivers each notification to the NotificationReceived subscribers at once, or queues it in
 * arrival order when there are none. LoadLaterStatusBarMessage later replays the queue to whoever
 * has subscribed.
 */
using System.Collections.Generic;

namespace Torritix.Tuning.Common.Business.StatusBar
{
    /// <summary>
    /// Sends a notification to the listener at once, and keeps it while no one listens until
    /// LoadLaterStatusBarMessage hands it on.
    /// </summary>
    public class StatusBarNotificationBaseService : IStatusBarNotificationService
    {
        private readonly Queue<KeyValuePair<StatusNotificationCategory, string>> FLaterMessages =
            new Queue<KeyValuePair<StatusNotificationCategory, string>>();

        public event StatusNotificationEventHandler NotificationReceived;

        public void SendNotification(StatusNotificationCategory aCategory, string aMessage)
        {
            // The local copy makes the null check and the call use the same delegate, even if a
            // subscriber leaves in between.
            StatusNotificationEventHandler lHandler = NotificationReceived;
            if (lHandler != null)
                lHandler(aCategory, aMessage);
            else
                FLaterMessages.Enqueue(new KeyValuePair<StatusNotificationCategory, string>(aCategory, aMessage));
        }

        public void LoadLaterStatusBarMessage()
        {
            // Stops when the queue empties or no one is listening, leaving the rest queued for a
            // later call.
            while (FLaterMessages.Count > 0 && NotificationReceived != null)
            {
                KeyValuePair<StatusNotificationCategory, string> lMessage = FLaterMessages.Dequeue();
                NotificationReceived(lMessage.Key, lMessage.Value);
            }
        }
    }
}
