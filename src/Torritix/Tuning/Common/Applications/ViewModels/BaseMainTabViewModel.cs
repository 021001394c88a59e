/*
 * Backs the main tab view with bindable commands and a search menu built from them. Assigning
 * SearchNowCmd rebuilds SearchEngineItemList so that every entry carries the new command, with a
 * SearchURL value as its command parameter. Code handling that parameter can pass it to
 * GetSearchEngine and GetSearchURL to learn which engine to use and which URL template to fill.
 * Most templates hold a {0} slot for the search text. TabService is resolved lazily on first read.
 * Subclasses adjust behaviour through the virtual knowledge-base URL, the group id and the
 * IsShowCommunityChanged hook.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Torritix.Tuning.Common.Applications.Tab;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Applications.DataModels;
using Torritix.Tuning.Common.Applications.Interfaces;
using System.Waf.Applications;
using System.Windows;
using Torritix.Tuning.Common.Business;

namespace Torritix.Tuning.Common.Applications.ViewModels
{
    public class BaseMainTabViewModel : ViewModel<ITabView>
    {
        #region PropertyNames
        /// <summary>
        /// Names passed to RaisePropertyChanged. Each value must equal the name of the public
        /// property it announces, because bindings match by that text. A constant's own name can
        /// differ from its value: C_Prop_ShowCommunityTabCmd holds "ShowHideCommunityTabCmd", and
        /// the value is what counts. Renaming a property means changing its value here as well.
        /// </summary>
        private const string C_Prop_SearchNowCmd = "SearchNowCmd";
        private const string C_Prop_SearchContent = "SearchContent";
        private const string C_Prop_SearchEngineItemList = "SearchEngineItemList";
        private const string C_Prop_ShowConnManagerWindowCmd = "ShowConnManagerWindowCmd";
        private const string C_Prop_ShowOptionCmd = "ShowOptionCmd";
        private const string C_Prop_ShowHelpCmd = "ShowHelpCmd";
        private const string C_Prop_GotoSQLOptimizerCommunityCmd = "GotoSQLOptimizerCommunityCmd";
        private const string C_Prop_GotoToadWorldCmd = "GotoToadWorldCmd";
        private const string C_Prop_SupportBundleCmd = "SupportBundleCmd";
        private const string C_Prop_ExperienceFeedback = "ExperienceFeedbackCmd";
        private const string C_Prop_ShowCommunityTabCmd = "ShowHideCommunityTabCmd";
        private const string C_Prop_ReleaseNoteCmd = "ReleaseNoteCmd";
        private const string C_Prop_LicensingCmd = "LicensingCmd";
        private const string C_Prop_AboutCmd = "AboutCmd";
        private const string C_Prop_IsExperienceFeedbackVisible = "IsExperienceFeedbackVisible";
        private const string C_Prop_IsShowCommunity = "IsShowCommunity";
        #endregion
        #region Variables
        /// <summary>
        /// Wrapped in Lazy so the service is not built during construction. The factory runs on the
        /// first read of TabService.
        /// </summary>
        private readonly Lazy<ITabService> FTabService;
        /// <summary>
        /// Shared by every search menu entry, but each entry holds the reference it was given when
        /// the list was built. Only a new assignment through SearchNowCmd, which rebuilds the list,
        /// hands a new command to the entries.
        /// </summary>
        private ICommand FSearchNowCmd;
        private string FSearchContent;
        /// <summary>
        /// Never edited in place here. InitSearchEngineItemList replaces the whole collection.
        /// </summary>
        private ObservableCollection<ITabSearchItem> FSearchEngineItemList;
        
        private ICommand FShowConnManagerWindow;
        private ICommand FShowOptionCmd;
        private ICommand FShowHelpCmd;
        private ICommand FGotoSQLOptimizerCommunityCmd;
        private ICommand FGotoToadWorldCmd;
        private ICommand FSupportBundleCmd;
        private ICommand FExperienceFeedbackCmd;
        private ICommand FShowHideCommunityTabCmd;
        private ICommand FReleaseNoteCmd;
        private ICommand FLicensingCmd;
        private ICommand FAboutCmd;

        private bool FIsExperienceFeedbackVisible;

        /// <summary>
        /// Starts false. Changing it through IsShowCommunity also runs the IsShowCommunityChanged
        /// hook.
        /// </summary>
        private bool isShowCommunity = false;
        #endregion
        #region Constructor Destructor
        /// <summary>
        /// Stores the lazy service without evaluating it, so no service exists until TabService is
        /// read.
        /// </summary>
        public BaseMainTabViewModel(ITabView aView, Lazy<ITabService> aSvr)
            : base(aView)
        {
            FTabService = aSvr;
        }
        #endregion

        #region Property
        public ITabService TabService
        {
            // The first read creates the service. Any exception thrown while creating it surfaces
            // here, on that first read.
            get { return FTabService.Value; }
        }

        public ICommand SearchNowCmd
        {
            get { return FSearchNowCmd; }
            // Acts only when a different reference is assigned, so assigning the same command
            // again does not rebuild the menu. The list is rebuilt before SearchNowCmd's own
            // notification is raised. As a result, SearchEngineItemList announces its change
            // first. Assigning null still rebuilds the list, with null commands in every entry.
            set
            {
                if (FSearchNowCmd != value)
                {
                    FSearchNowCmd = value;
                    InitSearchEngineItemList();
                    RaisePropertyChanged(C_Prop_SearchNowCmd);
                }
            }
        }

        public string SearchContent
        {
            get { return FSearchContent; }
            set
            {
                // String comparison is by value, so setting the same text again raises nothing.
                if (FSearchContent != value)
                {
                    FSearchContent = value;
                    RaisePropertyChanged(C_Prop_SearchContent);
                }
            }
        }

        public ObservableCollection<ITabSearchItem> SearchEngineItemList
        {
            get { return FSearchEngineItemList; }
            set
            {
                // Comparison is by reference. A new collection with identical contents still
                // raises a change.
                if (FSearchEngineItemList != value)
                {
                    FSearchEngineItemList = value;
                    RaisePropertyChanged(C_Prop_SearchEngineItemList);
                }
            }
        }

        /// <summary>
        /// Template with a {0} slot for the search text, returned for SearchURL.HelpKnowledgeBase.
        /// Override it to point at a different knowledge base.
        /// </summary>
        protected virtual string GetKnowledgeBaseURL()
        {
            return "https://support.example/sql-optimizer-for-sql-server/kb?k={0}";
        }

        /// <summary>
        /// Group id appended to every community search URL. Overriding it changes all twelve
        /// community entries at once.
        /// </summary>
        protected virtual string GetToadWorldURLGroupID()
        {
            return "33";
        }

        /// <summary>
        /// Appends the group from the virtual hook to the community search template. With the
        /// default hook the result ends in "&amp;group=33". GetSearchURL then appends a
        /// "&amp;category=" suffix to this for each subcategory.
        /// </summary>
        private string GetToadWorldURLWithGroup()
        {
            return "http://www.community.example/search/default.aspx#q={0}&group=" + GetToadWorldURLGroupID();
        }

        /// <summary>
        /// Builds 16 entries in display order. Three are typed Group (Help Documentation, Toad
        /// World and Search Web), and only those carry icon names. Each Item entry follows the
        /// Group entry above it in the collection. Every entry gets the FSearchNowCmd value current
        /// at the time of the call, plus its own SearchURL as the command parameter.
        /// </summary>
        protected virtual void InitSearchEngineItemList()
        {
            ITabSearchItem[] SearchItemSourceArray = 
            {
                    new TabSearchItemDataModel()
                    {
                        // GetSearchURL has no case for HelpDocument or Help, so it returns an
                        // empty string for those two entries. GetSearchEngine still maps both of
                        // them.
                        Caption = "Help Documentation"
                        , IconName = "qso_ToadWorldSearch_Documentations"
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.HelpDocument
                        , ItemType = SearchItemType.Group
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Knowledge Base"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.HelpKnowledgeBase
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Help"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.Help
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Toad World"
                        , IconName = "qso_ToadWorldSearch_ToadWorld"
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadWorld
                        , ItemType = SearchItemType.Group
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Forums"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadForums
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Blogs"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadBlogs
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Ideas"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadIdeas
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Wikis"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadWikis
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Media"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadMedia
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Comments"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadComments
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Content"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadContent
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Topics"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadTopics
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Users"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadUsers
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Groups"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadGroups
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Statuses"
                        , IconName = ""
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.ToadStatuses
                        , ItemType = SearchItemType.Item
                    }
                    , new TabSearchItemDataModel()
                    {
                        Caption = "Search Web"
                        , IconName = "qso_ToadWorldSearch_SearchWeb"
                        , Command = FSearchNowCmd
                        , CommandParameter = SearchURL.SearchWeb
                        , ItemType = SearchItemType.Group
                    }
            };

            // The new array-backed collection is assigned through the property. A fresh reference
            // always differs from the old one, so this always raises SearchEngineItemList.
            SearchEngineItemList = new ObservableCollection<ITabSearchItem>(SearchItemSourceArray);
        }

        /// <summary>
        /// Maps a SearchURL to its engine. For example, ToadBlogs maps to ToadWorld and Help maps
        /// to QuestOnlineHelp. Any value not listed, such as an out-of-range cast integer, falls
        /// through to the starting value.
        /// </summary>
        public SearchEngine GetSearchEngine(SearchURL typeURL)
        {
            // Fallback for values that match no case, since the default branch leaves it
            // unchanged.
            SearchEngine searchEngine = SearchEngine.ToadWorld;

            switch (typeURL)
            {
                case SearchURL.HelpDocument:
                    searchEngine = SearchEngine.HelpDocument;
                    break;
                case SearchURL.HelpKnowledgeBase:
                    searchEngine = SearchEngine.HelpKnowledgeBase;
                    break;
                case SearchURL.Help:
                    searchEngine = SearchEngine.QuestOnlineHelp;
                    break;
                case SearchURL.ToadWorld:
                case SearchURL.ToadForums:
                case SearchURL.ToadBlogs:
                case SearchURL.ToadIdeas:
                case SearchURL.ToadWikis:
                case SearchURL.ToadMedia:
                case SearchURL.ToadComments:
                case SearchURL.ToadContent:
                case SearchURL.ToadTopics:
                case SearchURL.ToadUsers:
                case SearchURL.ToadGroups:
                case SearchURL.ToadStatuses:
                    searchEngine = SearchEngine.ToadWorld;
                    break;
                case SearchURL.SearchWeb:
                    searchEngine = SearchEngine.Web;
                    break;
                default:
                    break;
            }
            return searchEngine;
        }

        /// <summary>
        /// Returns the URL template for a SearchURL. With the default hooks, ToadForums yields the
        /// community template, then "&amp;group=33", then "&amp;category=forum". HelpDocument, Help
        /// and any unlisted value leave the result as an empty string.
        /// </summary>
        public string GetSearchURL(SearchURL typeURL)
        {
            string searchURLStr = string.Empty;

            switch (typeURL)
            {
                case SearchURL.HelpKnowledgeBase:
                    searchURLStr = GetKnowledgeBaseURL();
                    break;
                case SearchURL.ToadWorld:
                    searchURLStr = GetToadWorldURLWithGroup();
                    break;
                case SearchURL.ToadForums:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=forum";
                    break;
                case SearchURL.ToadBlogs:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=blog";
                    break;
                case SearchURL.ToadIdeas:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=ideas";
                    break;
                case SearchURL.ToadWikis:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=wiki";
                    break;
                case SearchURL.ToadMedia:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=file";
                    break;
                case SearchURL.ToadComments:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=comment";
                    break;
                case SearchURL.ToadContent:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=content";
                    break;
                case SearchURL.ToadTopics:
                    // Topics uses the category "challenges", not a word matching its caption.
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=challenges";
                    break;
                case SearchURL.ToadUsers:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=user";
                    break;
                case SearchURL.ToadGroups:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=group";
                    break;
                case SearchURL.ToadStatuses:
                    searchURLStr = GetToadWorldURLWithGroup() + "&category=status";
                    break;
                case SearchURL.SearchWeb:
                    // Web search template with a {0} slot. Unlike the knowledge-base and community
                    // URLs, no virtual hook lets a subclass change it.
                    searchURLStr = "http://www.google.com/search?hl=en&q={0}";
                    break;
                default:
                    break;
            }

            return searchURLStr;
        }

        /// <summary>
        /// This and the command properties below only store a command and notify on change. Nothing
        /// in this class executes them or assigns them. Assigning the same reference again raises
        /// nothing.
        /// </summary>
        public ICommand ShowConnManagerWindowCmd
        {
            get { return FShowConnManagerWindow; }
            set
            {
                if (FShowConnManagerWindow != value)
                {
                    FShowConnManagerWindow = value;
                    RaisePropertyChanged(C_Prop_ShowConnManagerWindowCmd);
                }
            }
        }

        public ICommand ShowOptionCmd
        {
            get { return FShowOptionCmd; }
            set
            {
                if (FShowOptionCmd != value)
                {
                    FShowOptionCmd = value;
                    RaisePropertyChanged(C_Prop_ShowOptionCmd);
                }
            }
        }

        public ICommand ShowHelpCmd
        {
            get { return FShowHelpCmd; }
            set
            {
                if (FShowHelpCmd != value)
                {
                    FShowHelpCmd = value;
                    RaisePropertyChanged(C_Prop_ShowHelpCmd);
                }
            }
        }

        public ICommand GotoSQLOptimizerCommunityCmd
        {
            get { return FGotoSQLOptimizerCommunityCmd; }
            set
            {
                if (FGotoSQLOptimizerCommunityCmd != value)
                {
                    FGotoSQLOptimizerCommunityCmd = value;
                    RaisePropertyChanged(C_Prop_GotoSQLOptimizerCommunityCmd);
                }
            }
        }

        public ICommand GotoToadWorldCmd
        {
            get { return FGotoToadWorldCmd; }
            set
            {
                if (FGotoToadWorldCmd != value)
                {
                    FGotoToadWorldCmd = value;
                    RaisePropertyChanged(C_Prop_GotoToadWorldCmd);
                }
            }
        }

        public ICommand SupportBundleCmd
        {
            get { return FSupportBundleCmd; }
            set
            {
                if (FSupportBundleCmd != value)
                {
                    FSupportBundleCmd = value;
                    RaisePropertyChanged(C_Prop_SupportBundleCmd);
                }
            }
        }

        public ICommand ExperienceFeedbackCmd
        {
            get { return FExperienceFeedbackCmd; }
            set
            {
                if (FExperienceFeedbackCmd != value)
                {
                    FExperienceFeedbackCmd = value;
                    RaisePropertyChanged(C_Prop_ExperienceFeedback);
                }
            }
        }
        
        /// <summary>
        /// Notifies under "ShowHideCommunityTabCmd", which is the value of
        /// C_Prop_ShowCommunityTabCmd.
        /// </summary>
        public ICommand ShowHideCommunityTabCmd
        {
            get { return FShowHideCommunityTabCmd; }
            set
            {
                if (FShowHideCommunityTabCmd != value)
                {
                    FShowHideCommunityTabCmd = value;
                    RaisePropertyChanged(C_Prop_ShowCommunityTabCmd);
                }
            }
        }

        public ICommand ReleaseNoteCmd
        {
            get { return FReleaseNoteCmd; }
            set
            {
                if (FReleaseNoteCmd != value)
                {
                    FReleaseNoteCmd = value;
                    RaisePropertyChanged(C_Prop_ReleaseNoteCmd);
                }
            }
        }

        public ICommand LicensingCmd
        {
            get { return FLicensingCmd; }
            set
            {
                if (FLicensingCmd != value)
                {
                    FLicensingCmd = value;
                    RaisePropertyChanged(C_Prop_LicensingCmd);
                }
            }
        }

        public ICommand AboutCmd
        {
            get { return FAboutCmd; }
            set
            {
                if (FAboutCmd != value)
                {
                    FAboutCmd = value;
                    RaisePropertyChanged(C_Prop_AboutCmd);
                }
            }
        }

        /// <summary>
        /// Starts false, like any uninitialised bool field.
        /// </summary>
        public bool IsExperienceFeedbackVisible
        {
            get { return FIsExperienceFeedbackVisible; }
            set
            {
                if (FIsExperienceFeedbackVisible != value)
                {
                    FIsExperienceFeedbackVisible = value;
                    RaisePropertyChanged(C_Prop_IsExperienceFeedbackVisible);
                }
            }
        }

        public bool IsShowCommunity
        {
            get { return isShowCommunity; }
            // On a real change, stores the value, notifies bindings, and only then calls
            // IsShowCommunityChanged with the new value. The hook therefore sees the updated
            // property. Assigning the current value triggers neither the notification nor the
            // hook.
            set
            {
                if (isShowCommunity != value)
                {
                    isShowCommunity = value;
                    RaisePropertyChanged(C_Prop_IsShowCommunity);
                    IsShowCommunityChanged(value);
                }
            }
        }

        /// <summary>
        /// Does nothing in this class. Subclasses override it to react to IsShowCommunity changing;
        /// it is not called when the value stays the same.
        /// </summary>
        protected virtual void IsShowCommunityChanged(bool aNewValue)
        {}

        #endregion
    }
}
