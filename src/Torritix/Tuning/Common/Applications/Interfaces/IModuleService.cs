namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using Torritix.Tuning.Common.Business.Concurrent;
    using Torritix.Tuning.Common.Business.StatusBar;


    /// <summary>
    /// Module service interface
    /// </summary>
    public interface IModuleService
    {
        /// <summary>
        /// Gets the status bar notification service.
        /// </summary>
        /// <value>The status bar notification service.</value>
        IStatusBarNotificationService StatusBarNotificationService { get; }

        /// <summary>
        /// Gets the concurrent provider.
        /// </summary>
        /// <value>The concurrent provider.</value>
        IConcurrentProvider ConcurrentProvider { get; }
    }
}
