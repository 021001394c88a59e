namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using System.Collections;

    /// <summary>
    /// Interface of Breadcrumb item
    /// </summary>
    public interface IBreadcrumbItem : IBreadcrumbInfo
    {
        /// <summary>
        /// Gets the breadcrumb sub-item list
        /// </summary>
        IList BreadcrumbSubItemList { get; }

        /// <summary>
        /// Rebuild this breadcrumb item
        /// </summary>
        /// <returns>The rebuilded breadcrumb item</returns>
        IBreadcrumbItem RebuildBreadcrumbItem();
    }
}
