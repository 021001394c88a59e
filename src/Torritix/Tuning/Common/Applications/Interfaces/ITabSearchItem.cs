namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using System.Windows.Input;

    /// <summary>
    /// Each search item candidate that will be searched in tab area
    /// </summary>
    public interface ITabSearchItem
    {
        /// <summary>
        /// Gets the caption.
        /// </summary>
        /// <value>The caption.</value>
        string Caption { get; }

        /// <summary>
        /// Gets the name of the icon.
        /// </summary>
        /// <value>The name of the icon.</value>
        string IconName { get; }

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        ICommand Command { get; }

        /// <summary>
        /// Gets the command parameter.
        /// </summary>
        /// <value>The command parameter.</value>
        object CommandParameter { get; }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        /// <value>The type of the item.</value>
        SearchItemType ItemType { get; }
    }
}
