/*
 * Keeps an ordered, observable list of tab items and tracks the selected tab and the one selected
 * before it. AddTabItem builds a TabItem and places it by its Order value, and FindTabItem locates
 * a tab by its module. PerformSelectTabModule finds a tab by module, shows it if hidden, then
 * assigns SelectedTabItem, whose setter moves the IsSelected flag and records the outgoing tab as
 * PrevTabItem.
 */
namespace Quest.Tuning.Common.Applications.Tab
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;

    /// <summary>
    /// Display the tab view service.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ITabService))]
    public class TabService : DataModel, ITabService
    {
        #region Fields

        private const string C_Prop_PrevTabItem = "PrevTabItem";
        /// <summary>
        /// The value must match the public property name SelectedTabItem rather than the backing
        /// field name, or bindings to that property won't be notified.
        /// </summary>
        private const string C_Prop_SelectedModule = "SelectedTabItem";

        private readonly ObservableCollection<ITabItem> FTabItems;
        private ITabItem FPrevTabItem;
        private ITabItem FSelectedModule;

        #endregion

        #region Constructors

        /// <summary>
        /// Import Constructor
        /// </summary>
        public TabService()
            : base()
        {
            this.FTabItems = new ObservableCollection<ITabItem>();
        }

        #endregion

        #region Properties

        public ObservableCollection<ITabItem> TabItems
        {
            get { return this.FTabItems; }
        }

        public ITabItem PrevTabItem
        {
            get { return this.FPrevTabItem; }
            private set
            {
                if (this.FPrevTabItem != value)
                {
                    this.FPrevTabItem = value;
                    this.RaisePropertyChanged(C_Prop_PrevTabItem);
                }
            }
        }

        public ITabItem SelectedTabItem
        {
            get { return this.FSelectedModule; }
            set
            {
                if (this.FSelectedModule != value)
                {
                    // Only concrete TabItem instances get their IsSelected flag changed; other
                    // ITabItem implementations are stored without it.
                    if (this.FSelectedModule as TabItem != null)
                    {
                        (this.FSelectedModule as TabItem).IsSelected = false;
                    }

                    // Set before the new value so it captures the outgoing tab, which is null on
                    // the first selection; its notification fires before the SelectedTabItem one.
                    this.PrevTabItem = this.FSelectedModule;
                    this.FSelectedModule = value;
                    if (this.FSelectedModule as TabItem != null)
                    {
                        (this.FSelectedModule as TabItem).IsSelected = true;
                    }

                    this.RaisePropertyChanged(C_Prop_SelectedModule);
                }
            }
        }
        #endregion

        #region functions

        public ITabItem FindTabItem(object aModule)
        {
            // Compares with each stored module's Equals and returns the first match, or null when
            // no tab holds the module.
            var loTab = this.FTabItems.FirstOrDefault(x => x.Module.Equals(aModule));
            return loTab;
        }

        public ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, int aOrder,
            object aModule, bool aVisible, bool aAllowClose, string aToolTip)
        {
            var loTabItem = new TabItem(aName, aShowAction, aCloseAction, aOrder, aModule, aVisible, aAllowClose,
                aToolTip);

            // Locate the appropriate location in the collection to insert the tab item
            var tabItem = this.FTabItems.FirstOrDefault(x => x.Order > aOrder);

            // Inserting before the first larger Order keeps equal orders in arrival order: with
            // orders [1,3,3,5], adding 3 finds 5 at index 3 and lands after both 3s.
            if (tabItem != null)
            {
                var indexToInsert = this.FTabItems.IndexOf(tabItem);
                this.FTabItems.Insert(indexToInsert, loTabItem);
            }
            else
            {
                // No tab has a larger Order, so the new tab goes last.
                this.FTabItems.Add(loTabItem);
            }

            return loTabItem;
        }

        public void PerformSelectTabModule(object aModule)
        {
            var loTabItem = this.FindTabItem(aModule);
            // Reselecting the current tab does nothing, so no visibility change or notifications
            // occur.
            if (loTabItem != null && loTabItem != this.SelectedTabItem)
            {
                if (!loTabItem.Visible)
                {
                    // Uses the item overload, which ignores AllowClose, so a hidden tab is always
                    // shown before it is selected.
                    this.SetModuleVisibility(loTabItem, true);
                }

                this.SelectedTabItem = loTabItem;
            }
        }

        public void SetModuleVisibility(ITabItem aTabItem, bool aVisible)
        {
            TabItem loTAbItem = aTabItem as TabItem;
            if (aTabItem != null)
            {
                loTAbItem.Visible = aVisible;
            }
        }

        public void SetModuleVisibility(object aModule, bool aVisible)
        {
            var loTabItem = this.FindTabItem(aModule);
            // Unlike the item overload, this one changes only tabs that allow closing; unknown
            // modules are ignored.
            if (loTabItem != null && loTabItem.AllowClose)
            {
                this.SetModuleVisibility(loTabItem, aVisible);
            }
        }

        #endregion
    }
}
