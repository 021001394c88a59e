/*
 * Checks the search menu of BaseMainTabViewModel, built with an empty view and a tab service from
 * a container of library parts only. Setting the search command fills the item list; the other
 * test maps search targets to engines and URL templates.
 */
using System;
using System.Linq;
using System.Waf.Applications;
using Torritix.Tuning.Common.Applications;
using Torritix.Tuning.Common.Applications.Tab;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business;
using Xunit;

namespace Torritix.Tests
{
    public class SearchTests
    {
        private class TabView : ITabView
        {
        }

        private static BaseMainTabViewModel CreateViewModel()
        {
            var lContainer = Composition.Create();
            // The tab service is resolved lazily, only when the view model first asks for it.
            return new BaseMainTabViewModel(new TabView(), new Lazy<ITabService>(() => lContainer.GetExportedValue<ITabService>()));
        }

        [Fact]
        public void SettingSearchNowCmdBuildsTheSixteenSearchItemsBoundToIt()
        {
            BaseMainTabViewModel lViewModel = CreateViewModel();
            var lSearch = new DelegateCommand(() => { });

            lViewModel.SearchNowCmd = lSearch;

            // One item per SearchURL value, each bound to the command and carrying its value as
            // parameter, in the enum's order.
            Assert.Equal(16, lViewModel.SearchEngineItemList.Count);
            Assert.All(lViewModel.SearchEngineItemList, i => Assert.Same(lSearch, i.Command));
            Assert.Equal(Enum.GetValues(typeof(SearchURL)).Cast<object>(), lViewModel.SearchEngineItemList.Select(i => i.CommandParameter));
        }

        [Fact]
        public void HelpCommunityAndWebSearchesGoToTheirEnginesAndURLs()
        {
            BaseMainTabViewModel lViewModel = CreateViewModel();

            // the five engines in their order: help document, knowledge base, online help, community, web
            Assert.Equal(
                Enum.GetValues(typeof(SearchEngine)).Cast<object>().Select(v => (SearchEngine)v),
                new[] { SearchURL.HelpDocument, SearchURL.HelpKnowledgeBase, SearchURL.Help, SearchURL.ToadBlogs, SearchURL.SearchWeb }.Select(lViewModel.GetSearchEngine));
            // URLs come back as templates with the {0} slot still in them.
            Assert.Equal("https://support.example/sql-optimizer-for-sql-server/kb?k={0}", lViewModel.GetSearchURL(SearchURL.HelpKnowledgeBase));
            Assert.Equal("http://www.community.example/search/default.aspx#q={0}&group=33&category=blog", lViewModel.GetSearchURL(SearchURL.ToadBlogs));
            Assert.Equal("http://www.google.com/search?hl=en&q={0}", lViewModel.GetSearchURL(SearchURL.SearchWeb));
        }
    }
}
