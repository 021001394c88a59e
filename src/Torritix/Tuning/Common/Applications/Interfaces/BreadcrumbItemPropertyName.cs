/*
 * String constants naming the breadcrumb item properties BreadcrumbName, BreadcrumbSubItemList and
 * Deleted.
 */
namespace Torritix.Tuning.Common.Applications.Interfaces
{
    public static class BreadcrumbItemPropertyName
    {
        public const string C_BreadcrumbName = "BreadcrumbName";
        public const string C_BreadcrumbSubItemList = "BreadcrumbSubItemList";
        public const string C_Deleted = "Deleted";
    }

}//End of Torritix.Tuning.Common.Applications.Interfaces
