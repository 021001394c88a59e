using System.Windows.Input;

namespace Torritix.Tuning.Common.Applications.Tab
{
    using System.ComponentModel;

    /// <summary>
    /// The handler for deleting tab item
    /// </summary>
    /// <param name="sender">The event sender</param>
    /// <param name="e">The event arguement</param>
    public delegate void TabDeletingEventHandler(object sender, TabDeletingEventArgs e);

    /// <summary>
    /// The handler that will be triggered after deleting tab item
    /// </summary>
    /// <param name="sender">The event sender</param>
    /// <param name="e">The event arguement</param>
    public delegate void TabDeletedEventHandler(object sender, TabDeletedEventArgs e);

    /// <summary>
    /// The interface defines the shared usage for tab item service which is deletable
    /// </summary>
    public interface IDeletableTabService : ITabService, INotifyPropertyChanged
    {
        /// <summary>
        /// Raise when deleting tab
        /// </summary>
        event TabDeletingEventHandler TabDeleting;

        /// <summary>
        /// Raise when deleted tab
        /// </summary>
        event TabDeletedEventHandler TabDeleted;

        /// <summary>
        /// Gets delete command
        /// </summary>
        ICommand DeleteCommand { get; }

        /// <summary>
        /// Gets delete command without CanExecute event
        /// </summary>
        ICommand DeleteCommandWithoutCanExecute { get; }
    }
}
