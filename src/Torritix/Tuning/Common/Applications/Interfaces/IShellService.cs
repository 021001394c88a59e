namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using System.ComponentModel;

    using Torritix.Tuning.Common.Business.StatusBar;

    /// <summary>
    /// Shell View Model interface
    /// </summary>
    public interface IShellService : INotifyPropertyChanged, IStatusBarProvider
    {
        /// <summary>
        /// Gets the shell view.
        /// </summary>
        /// <value>The shell view.</value>
        object ShellView { get; }

        /// <summary>
        /// Gets or sets the content view.
        /// </summary>
        /// <value>The content view.</value>
        object ContentView { get; set; }
    }
}
