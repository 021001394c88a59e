namespace Quest.Tuning.SQLSvr.Applications.Common.Services
{
    using System.ComponentModel;

    /// <summary>
    /// Provide a simple service for registering properties that expose shell components.
    /// </summary>
    public interface IShellService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the view for the entire shell.
        /// </summary>
        object ShellView { get; }

        /// <summary>
        /// Gets or sets the content view.
        /// </summary>
        object ContentView { get; set; }
    }
}
