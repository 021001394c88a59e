/*
 * Adds no members to BaseUIDataModel, so a hyperlink item carries only the shared base state.
 */
namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class BarHyperLinkDataModel : BaseUIDataModel
    {
        #region Constructors
        public BarHyperLinkDataModel()
            : base()
        {
        }
        #endregion
    }//End of BarHyperLinkDataModel.

}//End of Torritix.Tuning.Common.Applications.DataModels
