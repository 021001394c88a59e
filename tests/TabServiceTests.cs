using System.Collections.Generic;
using Torritix.Tuning.Common.Applications.Tab;
using Xunit;

namespace Torritix.Tests
{
    public class TabServiceTests
    {
        [Fact]
        public void SelectingWithNoDelayClosesTheTabLeftAndShowsTheTabChosen()
        {
            var lCalls = new List<string>();
            ITabService lService = new TabService();
            ITabItem lFirst = lService.AddTabItem("First", (f, t) => lCalls.Add("show " + t + " " + f), () => lCalls.Add("close First"), "A");
            ITabItem lSecond = lService.AddTabItem("Second", (f, t) => lCalls.Add("show " + t + " " + f), () => lCalls.Add("close Second"), "B");

            lService.SelectedTabItem = lFirst;
            lService.SelectedTabItem = lSecond;
            lService.SelectedTabItem = lFirst;

            Assert.Equal(new[] { "show A True", "close First", "show B True", "close Second", "show A False" }, lCalls);
            Assert.True(lFirst.IsSelected);
            Assert.False(lSecond.IsSelected);
        }
    }
}
