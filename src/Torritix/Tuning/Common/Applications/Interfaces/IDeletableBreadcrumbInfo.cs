namespace Torritix.Tuning.Common.Applications.Interfaces
{
    /// <summary>
    /// breadcrumb info which is deletable
    /// </summary>
    public interface IDeletableBreadcrumbInfo : IBreadcrumbInfo
    {
        /// <summary>
        /// Gets a value indicating whether [deleted]
        /// </summary>
        bool Deleted { get; }
    }
}
