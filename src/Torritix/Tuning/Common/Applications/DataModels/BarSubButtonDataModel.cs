/*
 * Model for a toolbar button with child items, held in SubItemLinks as any BaseUIDataModel, such
 * as buttons, links or separators.
 */
using System.Collections.ObjectModel;

namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class BarSubButtonDataModel : BaseUIDataModel
    {
        #region Fields
        /// <summary>
        /// Starts as an empty collection. Adding or removing items raises the collection's own
        /// events, while replacing the whole collection raises PropertyChanged.
        /// </summary>
        ObservableCollection<BaseUIDataModel> FSubItemLinks = new ObservableCollection<BaseUIDataModel>();
        #endregion

        #region Constructors
        public BarSubButtonDataModel()
            : base()
        {            
        }       
        #endregion

        #region Properties
        public ObservableCollection<BaseUIDataModel> SubItemLinks
        {
            get { return FSubItemLinks; }
            set
            {
                if (FSubItemLinks != value)
                {
                    FSubItemLinks = value;
                    RaisePropertyChanged(() => SubItemLinks);
                }
            }
        }
        #endregion

    }//End of BarSubButtonDataModel.


}//End of Torritix.Tuning.Common.Applications.DataModels
