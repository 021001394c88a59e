/*
 * Abstract view model for a community view. It holds navigation commands, the current and edited
 * URL, a URL history and a navigating flag, each raising change notifications only when the stored
 * value actually changes. Subclasses must supply four URLs: community, online help, tutorial and
 * local. Three property names are public constants, so code watching PropertyChanged can compare
 * against them. DocumentLoadCompleted and HistoryURLList instead pass lambda expressions to
 * RaisePropertyChanged, so their notified name comes from the property itself.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Input;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Foundation.Report;
using System.Waf.Applications;
using System.Windows;

namespace Torritix.Tuning.Common.Applications.ViewModels
{
    public abstract class CommunityBaseViewModel : ViewModel<ICommunityView>
    {
        #region PropertyNames             
        private const string C_Prop_CommandOffline = "CommandOffline";
        private const string C_Prop_CommandToadWorld = "CommandToadWorld";
        private const string C_Prop_CommandCommunity = "CommandCommunity";
        private const string C_Prop_CommandGo = "CommandGo";

        /// <summary>
        /// Public, unlike the command names above, so that PropertyChanged handlers elsewhere can
        /// compare event names against these constants.
        /// </summary>
        public const string C_Prop_CurrentURL = "CurrentURL";
        public const string C_Prop_EditorURL = "EditorURL";
        public const string C_Prop_IsNavigating = "IsNavigating";
        #endregion

        #region Constructor Destructor
        /// <summary>
        /// Marks the constructor that MEF composition uses, with the view supplied by the
        /// container.
        /// </summary>
        [ImportingConstructor]
        public CommunityBaseViewModel(ICommunityView aView)
            : base(aView)
        {
        }
        #endregion

        #region Variables
        private ICommand FCommandOffline;
        private ICommand FCommandToadWorld;
        private ICommand FCommandCommunity;
        private ICommand FCommandGo;
        private ICommand FDocumentLoadCompleted;
        /// <summary>
        /// Both URLs start as empty strings rather than null. The first assignment of null
        /// therefore counts as a change and raises a notification.
        /// </summary>
        private string FCurrentURL = "";
        private string FEditorURL = "";
        /// <summary>
        /// Starts null until something assigns a collection to HistoryURLList.
        /// </summary>
        private ObservableCollection<string> FHistoryURLList;
        private bool FIsNavigating;
        #endregion

        /// <summary>
        /// Each concrete subclass must supply these four addresses. They are read-only, so they
        /// raise no change notifications.
        /// </summary>
        public abstract string CommunityURL { get; }
        public abstract string OnlineHelpURL { get; }
        public abstract string TutorialURL { get; }
        public abstract string LocalURL { get; }

        #region Property

        public ICommand CommandOffline
        {
            get { return FCommandOffline; }
            set
            {
                if (FCommandOffline != value)
                {
                    FCommandOffline = value;
                    RaisePropertyChanged(C_Prop_CommandOffline);
                }
            }
        }

        public ICommand CommandToadWorld
        {
            get { return FCommandToadWorld; }
            set
            {
                if (FCommandToadWorld != value)
                {
                    FCommandToadWorld = value;
                    RaisePropertyChanged(C_Prop_CommandToadWorld);
                }
            }
        }

        public ICommand CommandCommunity
        {
            get { return FCommandCommunity; }
            set
            {
                if (FCommandCommunity != value)
                {
                    FCommandCommunity = value;
                    RaisePropertyChanged(C_Prop_CommandCommunity);
                }
            }
        }

        public ICommand DocumentLoadCompleted
        {
            get { return FDocumentLoadCompleted; }
            set
            {
                if (FDocumentLoadCompleted != value)
                {
                    FDocumentLoadCompleted = value;
                    // The lambda form derives the property name from the expression, so no string
                    // constant can drift out of step with a rename.
                    RaisePropertyChanged(() => DocumentLoadCompleted);
                }
            }
        }

        public ICommand CommandGo
        {
            get { return FCommandGo; }
            set
            {
                if (FCommandGo != value)
                {
                    FCommandGo = value;
                    RaisePropertyChanged(C_Prop_CommandGo);
                }
            }
        }

        public string CurrentURL
        {
            get { return FCurrentURL; }
            set
            {
                // Strings compare by value, so setting the same URL text again raises nothing.
                if (FCurrentURL != value)
                {
                    FCurrentURL = value;
                    RaisePropertyChanged(C_Prop_CurrentURL);
                }
            }
        }

        public string EditorURL
        {
            get { return FEditorURL; }
            set
            {
                if (FEditorURL != value)
                {
                    FEditorURL = value;
                    RaisePropertyChanged(C_Prop_EditorURL);
                }
            }
        }

        public ObservableCollection<String> HistoryURLList
        {
            get { return FHistoryURLList; }
            set
            {
                // Compared by reference. Adding or removing items in the same collection raises no
                // notification here, only through the ObservableCollection itself.
                if (FHistoryURLList != value)
                {
                    FHistoryURLList = value;
                    RaisePropertyChanged(() => HistoryURLList);
                }
            }
        }

        public bool IsNavigating
        {
            get { return FIsNavigating; }
            set
            {
                // Notifies only on an actual flip between true and false.
                if (FIsNavigating != value)
                {
                    FIsNavigating = value;
                    RaisePropertyChanged(C_Prop_IsNavigating);
                }
            }
        }

        #endregion
    }
}
