/*
 * Extends a breadcrumb entry with an untyped list of sub-items and a method that returns a rebuilt
 * item.
 */
using System.Collections;

namespace Quest.Tuning.Common.Applications.Interfaces
{
    public interface IBreadcrumbItem : IBreadcrumbInfo
    {
        IList BreadcrumbSubItemList { get; }

        IBreadcrumbItem RebuildBreadcrumbItem();
    }
}
