/*
 * Keeps an ordered list of tabs and tracks which one is selected, turning selection changes into
 * close and show callbacks on the tab items. Setting SelectedTabItem records the previous tab and
 * then either applies the change at once through RaiseSelectItemChanged or restarts a one-shot
 * timer. The timer is used only when a positive delay is set and the change is not internal, and
 * its Elapsed handler passes RaiseSelectItemChanged to the synchronization service.
 * RaiseSelectItemChanged clears IsSelected on the previous tab and sets it on the new one, so
 * TabItem runs its close and show actions. DeletableTabService adds commands that ask TabDeleting
 * handlers, remove a tab by index and then reselect a neighbour.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using System.Collections.ObjectModel;
using System.Timers;
using Torritix.Tuning.Common.Applications.Services;

namespace Torritix.Tuning.Common.Applications.Tab
{
    [Export(typeof(ITabService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TabService : DataModel, ITabService
    {
        private const string C_Prop_PrevTabItem = "PrevTabItem";
        private const string C_Prop_SelectedModule = "SelectedTabItem";

        /// <summary>
        /// Kept sorted by Order by AddTabItem, and exposed directly through TabItems.
        /// </summary>
        private readonly ObservableCollection<ITabItem> FTabItems;
        /// <summary>
        /// Must be assigned before a delayed selection elapses, because the timer handler reads its
        /// Value.
        /// </summary>
        private Lazy<ISynchronizationService> FISynchronizationService;

        /// <summary>
        /// Created only when SelectedTabItemDelay gets a positive value; while it is enabled, a
        /// selection change is pending.
        /// </summary>
        private Timer FSelectedTabItemChangedDelayTimer = null;

        private ITabItem FPrevTabItem = null;
        private ITabItem FSelectedTabItem = null;

        private int FSelectedTabItemDelay = 0;

        /// <summary>
        /// Nesting counter; a value above zero marks a selection made by
        /// PerformSelectTabModule(object), which skips the delay.
        /// </summary>
        private int FInternalSelect = 0;

        [ImportingConstructor]
        public TabService()
        {
            FTabItems = new ObservableCollection<ITabItem>();
        }

        public ObservableCollection<ITabItem> TabItems { get { return FTabItems; } }

        public Lazy<ISynchronizationService> ISynchronizationService
        {
            set { FISynchronizationService = value; }
        }

        public ITabItem PrevTabItem
        {
            get { return FPrevTabItem; }
            private set
            {
                if (FPrevTabItem != value)
                {
                    FPrevTabItem = value;
                    RaisePropertyChanged(C_Prop_PrevTabItem);
                }
            }
        }
        public ITabItem SelectedTabItem
        {
            get { return FSelectedTabItem; }
            set
            {
                if (FSelectedTabItem != value)
                {
                    // The previous tab is captured only when no delayed change is pending. After A
                    // to B to C within one delay window, A stays previous, so
                    // RaiseSelectItemChanged closes A and shows C, and B is never shown.
                    if (FSelectedTabItemChangedDelayTimer == null || !FSelectedTabItemChangedDelayTimer.Enabled)
                        FPrevTabItem = FSelectedTabItem;

                    FSelectedTabItem = value;

                    // This branch is taken only when SelectedTabItemDelay is positive, and that
                    // setter always creates the timer first.
                    if (IsDelaySelectAction)
                    {
                        if (!FSelectedTabItemChangedDelayTimer.Enabled)
                        {
                            FSelectedTabItemChangedDelayTimer.Enabled = true;
                        }
                        else
                        {
                            // Disabling and then re-enabling restarts the interval, so the change
                            // applies only after a full delay with no further selection.
                            FSelectedTabItemChangedDelayTimer.Enabled = false;
                            FSelectedTabItemChangedDelayTimer.Enabled = true;
                        }
                    }
                    else
                        RaiseSelectItemChanged();
                }
            }
        }
        public int SelectedTabItemDelay
        {
            get
            {
                return FSelectedTabItemDelay;
            }
            set
            {
                // Zero, negative or unchanged values are ignored, so a positive delay stays in
                // effect once set; each accepted value builds a fresh timer.
                if (FSelectedTabItemDelay != value && value > 0)
                {
                    FSelectedTabItemChangedDelayTimer = new Timer(value);
                    // One-shot: the timer fires once per enabling.
                    FSelectedTabItemChangedDelayTimer.AutoReset = false;
                    FSelectedTabItemChangedDelayTimer.Elapsed += SelectedTabItemChangedDelayTimer_Elapsed;

            		FSelectedTabItemDelay = value;
                }
            }
        }

        /// <summary>
        /// Internal selections always apply at once; any other selection is delayed whenever a
        /// delay has been set.
        /// </summary>
        private bool IsDelaySelectAction { get { return IsInternalSelect ? false : SelectedTabItemDelay > 0; } }

        private bool IsInternalSelect {get {return FInternalSelect != 0;}}
        private void BeginInternalSelect()
        {
            ++FInternalSelect;
        }
        private void EndInternalSelect()
        {
            --FInternalSelect;

            if(FInternalSelect == 0) return;
            else if(FInternalSelect < 0) throw new InvalidOperationException();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the update goes through
        /// the synchronization service's Invoke instead of running here.
        /// </summary>
        private void SelectedTabItemChangedDelayTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            FISynchronizationService.Value.Invoke(new Action(RaiseSelectItemChanged));
        }

        /// <summary>
        /// Stops any pending timer so a delayed change cannot fire again, then deselects the
        /// previous tab and selects the current one. The casts require every item to be a TabItem.
        /// </summary>
        public void RaiseSelectItemChanged()
        {
            if (FSelectedTabItemChangedDelayTimer != null)
                FSelectedTabItemChangedDelayTimer.Enabled = false;
            // Skipped when the previous and current tabs are the same, for example after a delayed
            // sequence returns to the starting tab, so that tab is not closed and shown again.
            if (FPrevTabItem != null && FPrevTabItem != FSelectedTabItem)
            {
                ((TabItem)FPrevTabItem).IsSelected = false;
                RaisePropertyChanged(C_Prop_PrevTabItem);
            }

            if (FSelectedTabItem != null)
            {
                ((TabItem)FSelectedTabItem).IsSelected = true;
            }
            // The notification carries the name "SelectedTabItem".
            RaisePropertyChanged(C_Prop_SelectedModule);
        }

        /// <summary>
        /// Compares with Tag.Equals and returns the first match, or null when no tab matches.
        /// </summary>
        public ITabItem FindTabItem(object aTag)
        {
            var LResult = FTabItems.FirstOrDefault(x => x.Tag.Equals(aTag));

            return LResult;
        }

        public ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, object aTag)
        {
            // Appends with Order equal to the current count, visible and without a tool tip.
            return AddTabItem(aName, aShowAction, aCloseAction, TabItems.Count, aTag, true, null);
        }
        public ITabItem AddTabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, int aOrder, object aTag, bool aVisible, string aToolTip)
        {
            var LTabItem = new TabItem(aName, aShowAction, aCloseAction, aOrder, aTag, aVisible, aToolTip);

            // Inserts before the first tab with a strictly greater Order, so equal orders keep
            // insertion order. With orders 0, 2, 2, 5, a new order 2 lands at index 3, before the
            // 5.
            var LInsertNextTabItem = FTabItems.FirstOrDefault(x => x.Order > aOrder);
            if (LInsertNextTabItem != null)
            {
                int LIndex = FTabItems.IndexOf(LInsertNextTabItem);
                FTabItems.Insert(LIndex, LTabItem);
            }
            else
                FTabItems.Add(LTabItem);

            return LTabItem;
        }

        /// <summary>
        /// Reveals a hidden tab, then selects it inside an internal-select bracket so the change
        /// applies at once even when a delay is set. The finally block keeps the counter balanced
        /// if the setter throws.
        /// </summary>
        public void PerformSelectTabModule(object aTag)
        {
            ITabItem LTab = FindTabItem(aTag);
            if (LTab != null && LTab != SelectedTabItem)
            {
                // For a hidden tab, this call already selects it through the protected overload,
                // outside the bracket. The assignment below then finds the tab selected and
                // changes nothing.
                if(!LTab.Visible)
                    SetTabVisibility(LTab, true);

                BeginInternalSelect();
                try
                {
                    SelectedTabItem = LTab;
                }
                finally
                {
                    EndInternalSelect();
                }
            }
        }
        /// <summary>
        /// Same reveal-and-select steps without the internal bracket, so a configured delay
        /// applies.
        /// </summary>
        protected void PerformSelectTabModule(ITabItem aTab)
        {
            if (aTab != null && aTab != SelectedTabItem)
            {
                if (!aTab.Visible)
                    SetTabVisibility(aTab, true);

                SelectedTabItem = aTab;
            }
        }

        /// <summary>
        /// Making a tab visible also selects it, while hiding a tab leaves the selection as it is.
        /// </summary>
        public void SetTabVisibility(ITabItem aTabItem, bool aVisible)
        {
            TabItem LTab = aTabItem as TabItem;
            if (aTabItem != null)
            {
                LTab.Visible = aVisible;
                if (LTab.Visible)
                    PerformSelectTabModule(aTabItem);
            }
        }
        public void SetTabVisibility(object aTag, bool aVisible)
        {
            ITabItem LTab = FindTabItem(aTag);
            SetTabVisibility(LTab, aVisible);
        }
    }

    /// <summary>
    /// Abstract base that adds index-based delete commands and events on top of the selection
    /// handling.
    /// </summary>
    public abstract class DeletableTabService : TabService, IDeletableTabService
    {
        public event TabDeletingEventHandler TabDeleting;
        public event TabDeletedEventHandler TabDeleted;

        public System.Windows.Input.ICommand DeleteCommand { get; private set; }
        public System.Windows.Input.ICommand DeleteCommandWithoutCanExecute { get; private set; }

        public DeletableTabService()
        {
            // DeleteCommand uses CanTabDelete as its CanExecute; the second command has none and
            // checks the same condition when it runs.
            DeleteCommand = new DelegateCommand(DoTabDeleted, CanTabDelete);
            DeleteCommandWithoutCanExecute = new DelegateCommand(DoTabDeletedWithoutCanExecute);
        }

        private void DoTabDeletedWithoutCanExecute(object aTabIndex)
        {
            if (CanTabDelete(aTabIndex))
                DoTabDeleted(aTabIndex);
        }

        /// <summary>
        /// Returns true to allow deletion and false only when a TabDeleting handler sets Cancel.
        /// With no handlers or no tabs, deletion is allowed. The argument is unboxed as an int and
        /// used as an index.
        /// </summary>
        public bool CanTabDelete(object aTabIndex)
        {
            bool LCancel = true;
            if (TabDeleting != null)
            {
                if (TabItems.Count > 0)
                {
                    int LTabIndex = (int)aTabIndex;
                    TabDeletingEventArgs LEventArgs = new TabDeletingEventArgs(LTabIndex, TabItems[LTabIndex].Tag);
                    TabDeleting(this, LEventArgs);
                    if (LEventArgs.Cancel)
                        LCancel = false;
                }
            }

            return LCancel;
        }

        public void DoTabDeleted(object aTabIndex)
        {
            int LTabIndex = (int)aTabIndex;
            object LTabTag = TabItems[LTabIndex].Tag;
            // The tab is removed before TabDeleted is raised, so handlers see the collection
            // without it.
            TabItems.RemoveAt(LTabIndex);
            if (TabDeleted != null)
            {
                TabDeleted(this, new TabDeletedEventArgs(LTabIndex, LTabTag));
            }
            // Falls back to the tab before the deleted one, or to the first tab. Deleting index 3
            // selects the new index 2, and deleting index 0 selects the new index 0. An empty list
            // yields null. The fallback is used only when the selected tab itself was removed.
            int LIndex = (LTabIndex - 1) < 0 ? 0 : (LTabIndex - 1);
            if (!TabItems.Contains(SelectedTabItem))
                SelectedTabItem = TabItems.ElementAtOrDefault<ITabItem>(LIndex);
        }
    }

    /// <summary>
    /// Read-only index and tag of a tab, set once at construction.
    /// </summary>
    public class TabDeletedEventArgs : EventArgs
    {
        public TabDeletedEventArgs(int aTabIndex, object aTabTag)
        {
            TabIndex = aTabIndex;
            TabTag = aTabTag;
        }

        public int TabIndex { get; private set; }
        public object TabTag { get; private set; }
    }
    /// <summary>
    /// Adds a Cancel flag that starts false; setting it to true makes CanTabDelete report that
    /// deletion is not allowed.
    /// </summary>
    public class TabDeletingEventArgs : TabDeletedEventArgs
    {
        public TabDeletingEventArgs(int aTabIndex, object aTabTag)
            : base(aTabIndex, aTabTag)
        {
            Cancel = false;
        }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Per-tab state whose show and close callbacks fire when IsSelected changes.
    /// </summary>
    internal class TabItem : DataModel, ITabItem
    {
        private const string C_Prop_IsSelected = "IsSelected";
        private const string C_Prop_Visible = "Visible";
        private const string C_Prop_ToolTip = "ToolTip";

        private readonly DTabShowAction FShowAction;
        private readonly Action FCloseAction;

        private bool FIsSelected;
        private readonly object FTag;
        private string FToolTip;
        private bool FVisible = true;

        /// <summary>
        /// True until the first show, and passed to the show action so it can tell the first
        /// display from later ones.
        /// </summary>
        private bool FIsFirstShow = true;

        public TabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, int aOrder, object aTag, bool aVisible, string aToolTip)
        {
            // Only a negative order is rejected; name, actions and tag are stored unchecked.
            if (aOrder < 0) throw new ArgumentException("order must be equal or greater than 0.");

            Name = aName;
            FShowAction = aShowAction;
            FCloseAction = aCloseAction;
            Order = aOrder;
            FTag = aTag;
            Visible = aVisible;
            ToolTip = aToolTip;
        }

        public string Name { get; private set; }
        public int Order { get; private set; }

        public bool IsSelected
        {
            get { return FIsSelected; }
            internal set
            {
                if (FIsSelected != value)
                {
                    // The close action runs before the flag changes, and only when leaving the
                    // selected state. The show action runs after the change, with the first-show
                    // flag and the tag.
                    if (FIsSelected == true)
                        FCloseAction();

                    FIsSelected = value;

                    if (FIsSelected == true)
                    {
                        FShowAction(FIsFirstShow, FTag);
                        FIsFirstShow = false;
                    }
                    RaisePropertyChanged(C_Prop_IsSelected);
                }
            }
        }
        public object Tag { get { return FTag; } }
        public bool Visible
        {
            get { return FVisible; }
            internal set
            {
                if (FVisible != value)
                {

                    FVisible = value;
                    RaisePropertyChanged(C_Prop_Visible);
                }
            }
        }

        public string ToolTip 
        {
            get { return FToolTip; }
            internal set
            {
                if (FToolTip != value)
                {
                    FToolTip = value;
                    RaisePropertyChanged(C_Prop_ToolTip);
                }
            }
        }
    }
}
