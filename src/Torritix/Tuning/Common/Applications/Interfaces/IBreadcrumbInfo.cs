namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using System.ComponentModel;

    /// <summary>
    /// The breadcrumb info
    /// </summary>
    public interface IBreadcrumbInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the breadcrumb name
        /// </summary>
        string BreadcrumbName { get; }
    }
}
