namespace Torritix.Tuning.Common.Business.StatusBar
{
    /// <summary>
    /// What a status bar notification asks of the status bar
    /// </summary>
    public enum StatusNotificationCategory
    {
        Message,
        ShowProgessing,
        HideProgessing,
        TotalDataInfo,
        SelectedDataInfo,
        Clear
    }

    /// <summary>
    /// The handler of a status bar notification
    /// </summary>
    /// <param name="aCategory">What the notification asks</param>
    /// <param name="aMessage">Its text</param>
    public delegate void StatusNotificationEventHandler(StatusNotificationCategory aCategory, string aMessage);
}
