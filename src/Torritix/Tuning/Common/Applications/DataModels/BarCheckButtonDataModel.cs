/*
 * Data model for a toolbar check button. It adds an IsChecked flag, which starts false, to the
 * shared BaseUIDataModel state, and its setter raises a change notification only when the value
 * actually changes.
 */
namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class BarCheckButtonDataModel : BaseUIDataModel
    {
        bool FIsChecked = false;

        #region Constructors
        public BarCheckButtonDataModel()
            : base()
        {            
        }
        #endregion

        #region Properties
        public bool IsChecked
        {
            get { return FIsChecked; }
            set
            {
                if (FIsChecked != value)
                {
                    FIsChecked = value;                    
                    RaisePropertyChanged(() => IsChecked);
                }
            }
        }
        #endregion

    }//End of BarChcekButtonDataModel.

}//End of Torritix.Tuning.Common.Applications.DataModels
