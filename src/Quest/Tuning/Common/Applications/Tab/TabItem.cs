/*
 * Represents one tab whose selection drives caller-supplied callbacks: selecting it runs the show
 * action, and deselecting it runs the close action first. Name, order and module are fixed at
 * construction. Selection, visibility, close permission and tooltip can only be changed inside the
 * assembly, and they raise change notifications under the string names held in the constants.
 */
using System;
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.Tab
{
    internal class TabItem : DataModel, ITabItem
    {
        private const string C_Prop_IsSelected = "IsSelected";
        private const string C_Prop_Visible = "Visible";
        private const string C_Prop_AllowCloseTabItem = "AllowClose";
        private const string C_Prop_ToolTip = "ToolTip";

        private readonly DTabShowAction FShowAction;
        private readonly Action FCloseAction;

        private bool FIsSelected;
        private readonly object FModule;
        private bool FAllowClose;
        private string FToolTip;
        private bool FVisible = true;

        private Boolean FIsFirstShow = true;

        public TabItem(string aName, DTabShowAction aShowAction, Action aCloseAction, Int32 aOrder, Object aMoudule, bool aVisible, bool aAllowClose, string aToolTip)
        {
            // Checked before any field is assigned, so a negative order leaves no partly built
            // instance; zero is allowed.
            if (aOrder < 0)
            {
                throw new ArgumentException("order must be equal or greater than 0.");
            }

            Name = aName;
            // A null action is not checked here and throws NullReferenceException on the matching
            // selection change.
            FShowAction = aShowAction;
            FCloseAction = aCloseAction;
            Order = aOrder;
            FModule = aMoudule;
            // These go through the setters; Visible starts true, so passing true raises nothing,
            // while a true close flag or a non-null tooltip raises its event during construction.
            Visible = aVisible;
            AllowClose = aAllowClose;
            ToolTip = aToolTip;
        }

        public String Name { get; private set; }

        /// <summary>
        /// This order should always be equal or greater than 0. Even tab is not visible, it also
        ///   need a order number.
        /// </summary>
        public Int32 Order { get; private set; }

        public bool IsSelected
        {
            get { return FIsSelected; }
            internal set
            {
                if (FIsSelected != value)
                {
                    // The close action runs while the flag is still true; if it throws, the tab
                    // stays selected and no event is raised.
                    if (FIsSelected)
                    {
                        FCloseAction();
                    }

                    FIsSelected = value;

                    if (FIsSelected)
                    {
                        // Only the first selection passes true; for example select, deselect,
                        // select calls show(true), close(), show(false).
                        FShowAction(FIsFirstShow);
                        FIsFirstShow = false;
                    }

                    RaisePropertyChanged(C_Prop_IsSelected);
                }
            }
        }

        public Object Module
        {
            get { return FModule; }
        }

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

        public bool AllowClose
        {
            get { return FAllowClose; }
            internal set
            {
                if (FAllowClose != value)
                {
                    FAllowClose = value;
                    RaisePropertyChanged(C_Prop_AllowCloseTabItem);
                }
            }
        }

        public String ToolTip
        {
            get { return FToolTip; }
            internal set
            {
                if(FToolTip != value)
                {
                    FToolTip = value;
                    RaisePropertyChanged(C_Prop_ToolTip);
                }
            }
        }
    }
}
