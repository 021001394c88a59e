using System;
using Torritix.Tuning.Common.Applications.Services;

namespace Torritix.Tuning.Common.Applications.Tab
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;

    /// <summary>
    /// The delegate for Show Action
    /// </summary>
    /// <param name="aIsFirstTime">Whether it's the first show action</param>
    /// <param name="aTag">The tag of current tab item</param>
    public delegate void DTabShowAction(bool aIsFirstTime, object aTag);

    /// <summary>
    /// The interface defines the shared usage for tab item service
    /// </summary>
    public interface ITabService : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the selected tab item
        /// </summary>
        ITabItem SelectedTabItem { get; set;}

        /// <summary>
        /// Gets the previous tab item
        /// </summary>
        ITabItem PrevTabItem { get;}

        /// <summary>
        /// Add a new tab item
        /// </summary>
        /// <param name="aName">The name</param>
        /// <param name="aShowAction">The show action</param>
        /// <param name="aCloseAction">The close action</param>
        /// <param name="aTag">The tag</param>
        /// <returns>Return added tab item</returns>
        ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, object aTag);

        /// <summary>
        /// Add a new tab item
        /// </summary>
        /// <param name="aName">The name</param>
        /// <param name="aShowAction">The show action</param>
        /// <param name="aCloseAction">The close action</param>
        /// <param name="aOrder">The order</param>
        /// <param name="aTag">The tag</param>
        /// <param name="aVisible">If the tab item is visible</param>
        /// <param name="aToolTip">The tool tip</param>
        /// <returns>Return added tab item</returns>
        ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, int aOrder, object aTag, bool aVisible, string aToolTip);

        /// <summary>
        /// Gets all tab items
        /// </summary>
        ObservableCollection<ITabItem> TabItems { get; }

        /// <summary>
        /// Triggers the tab select action
        /// </summary>
        /// <param name="aTag">The tab item tag</param>
        void PerformSelectTabModule(object aTag);

        /// <summary>
        /// Set tab item's visibility
        /// </summary>
        /// <param name="aTag">The tab item tag</param>
        /// <param name="aVisible">If visible</param>
        void SetTabVisibility(object aTag, bool aVisible);

        /// <summary>
        /// Set tab item visibility
        /// </summary>
        /// <param name="aTabItem">The tab item</param>
        /// <param name="aVisible">If visible</param>
        void SetTabVisibility(ITabItem aTabItem, bool aVisible);

        /// <summary>
        /// Find the tab item by tag
        /// </summary>
        /// <param name="aTag">The tag</param>
        /// <returns>Return the found tab item</returns>
        ITabItem FindTabItem(object aTag);

        /// <summary>
        /// Sets SelectedTabItem Delay.
        /// </summary>
        /// <value>SelectedTabItem Delay</value>
        int SelectedTabItemDelay { set;}

        /// <summary>
        /// Sets ISynchronizationService
        /// </summary>
        Lazy<ISynchronizationService> ISynchronizationService { set; }
    }
}
