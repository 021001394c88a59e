namespace Torritix.Tuning.Common.Business.StatusBar
{
    /// <summary>
    /// How a module sends notifications to the status bar
    /// </summary>
    public interface IStatusBarNotificationService
    {
        /// <summary>
        /// Raised for each notification that reaches the listener
        /// </summary>
        event StatusNotificationEventHandler NotificationReceived;

        /// <summary>
        /// Sends a notification to the status bar
        /// </summary>
        void SendNotification(StatusNotificationCategory aCategory, string aMessage);

        /// <summary>
        /// Hands the notifications kept while no one listened to the listener
        /// </summary>
        void LoadLaterStatusBarMessage();
    }
}
