/*
 * Adds a read-only Deleted flag to a named, observable breadcrumb entry.
 */
namespace Quest.Tuning.Common.Applications.Interfaces
{
    public interface IDeletableBreadcrumbInfo : IBreadcrumbInfo
    {
        bool Deleted { get; }
    }
}
