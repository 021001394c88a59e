/*
 * Defines the property-name strings used in breadcrumb item change notifications, so senders and
 * observers compare against the same constants instead of literal text. Because they are const,
 * their values are compiled into each assembly that uses them.
 */
namespace Quest.Tuning.Common.Applications.Interfaces
{
    /// <summary>
    /// Breadcrumb Item's property's name which will trigger change notification
    /// </summary>
    public static class BreadcrumbItemPropertyName
    {
        /// <summary>
        /// Common part for observer to decide what is correct action to update its
        /// viewmodel after receive a change notification.
        /// 
        /// PropertyName must be started with Common Property name  (i.e. <seealso cref="C_BreadcrumbName"/>)
        /// </summary>
        public const string C_BreadcrumbName = "BreadcrumbName";

        /// <summary>
        /// Sub item list will be changed 
        /// </summary>
        public const string C_BreadcrumbSubItemList = "BreadcrumbSubItemList";

        /// <summary>
        /// deleted 
        /// </summary>
        public const string C_Deleted = "Deleted";

        static BreadcrumbItemPropertyName()
        {
        }
    }
}
