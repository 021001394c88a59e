/*
 * Observable item for a search tab, made of a caption, an icon name, a command with its parameter,
 * and the ItemType that ITabSearchItem requires. It derives from WAF's Model, and each setter
 * raises PropertyChanged by string name only when the new value differs from the stored one.
 */
using System.Windows.Input;
using System.Waf.Foundation;
using Torritix.Tuning.Common.Applications.Interfaces;
namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class TabSearchItemDataModel : Model, ITabSearchItem
    {
        #region Private Constants
	/// <summary>
	/// These strings are passed to RaisePropertyChanged and must spell the property names exactly,
	/// or bindings stop updating after a rename.
	/// </summary>
	private const string C_Prop_Caption = "Caption";
	private const string C_Prop_IconName = "IconName";
	private const string C_Prop_Command = "Command";
	private const string C_Prop_CommandParameter = "CommandParameter";
	private const string C_Prop_ItemType = "ItemType";
        #endregion

        #region Private Fields
        string FCaption;
        string FIconName;
        ICommand FCommand;
        object FCommandParameter;
        #endregion
        #region Public Properties
        public string Caption
        {
            get { return FCaption; }
            set
            {
                if (FCaption != value)
                {
                    FCaption = value;
                    RaisePropertyChanged(C_Prop_Caption);
                }
            }
        }

        public string IconName
        {
            get { return FIconName; }
            set
            {
                if (FIconName != value)
                {
                    FIconName = value;
                    RaisePropertyChanged(C_Prop_IconName);
                }
            }
        }

        public ICommand Command
        {
            get { return FCommand; }
            set
            {
                if (FCommand != value)
                {
                    FCommand = value;
                    RaisePropertyChanged(C_Prop_Command);
                }
            }
        }

        public object CommandParameter
        {
            get { return FCommandParameter; }
            set
            {
                // On object this is reference inequality, so setting a freshly boxed equal value,
                // such as 5 twice, still raises a notification.
                if (FCommandParameter != value)
                {
                    FCommandParameter = value;
                    RaisePropertyChanged(C_Prop_CommandParameter);
                }
            }
        }
        #region ITabSearchItem 成员
        public SearchItemType ItemType
        {
            get { return FItemType; }
            set
            {
                if (FItemType != value)
                {
                    FItemType = value;
                    RaisePropertyChanged(C_Prop_ItemType);
                }
            }
        }
        /// <summary>
        /// New items default to SearchItemType.Item until ItemType is set.
        /// </summary>
        private SearchItemType FItemType = SearchItemType.Item;
        #endregion
        #endregion
    }//End of TabSearchItemDataModel.
}//End of Torritix.Tuning.Common.Applications.DataModels
