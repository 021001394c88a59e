/*
 * Adds no members to BaseUIDataModel, so a separator item carries only the shared base state and
 * its type.
 */
namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class BarItemLinkSeparatorDataModel : BaseUIDataModel
    {
        #region Constructors
        public BarItemLinkSeparatorDataModel() : base()
        {            
        }
        #endregion
    }//End of BarItemLinkSeparatorDataModel.

}//End of Torritix.Tuning.Common.Applications.DataModels
