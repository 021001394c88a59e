/*
 * Declares the tab service: an observable list of tabs, the selected and previously selected tab,
 * and adding a tab with show and close callbacks. It also declares locating, selecting or showing
 * and hiding tabs by their module object.
 */
namespace Quest.Tuning.Common.Applications.Tab
{
    using System;
    using System.Collections.ObjectModel;

    public interface ITabService
    {
        #region Functions

        ITabItem SelectedTabItem { get; set; }

        ITabItem PrevTabItem { get; }

        ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, int aOrder, object aModule, bool aVisible,
            bool aAllowClose, string aToolTip);

        ObservableCollection<ITabItem> TabItems { get; }

        void PerformSelectTabModule(object aModule);

        void SetModuleVisibility(object aModule, bool aVisible);

        void SetModuleVisibility(ITabItem aTabItem, bool aVisible);

        ITabItem FindTabItem(object aModule);

        #endregion
    }
}
