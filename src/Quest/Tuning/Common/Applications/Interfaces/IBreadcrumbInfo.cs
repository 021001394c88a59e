/*
 * Declares a named breadcrumb entry whose property changes can be observed.
 */
using System.ComponentModel;

namespace Quest.Tuning.Common.Applications.Interfaces
{
    public interface IBreadcrumbInfo : INotifyPropertyChanged
    {
        string BreadcrumbName { get; }
    }
}
