/*
 * Exercises the tab service through ITabService: adding tabs with show and close callbacks,
 * selecting directly or by tag, ordering and visibility, delayed selection routed through a
 * synchronization service, and deletion with its cancelable and completed events. Each test
 * records callback calls into a list so the exact order of shows and closes can be asserted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torritix.Tuning.Common.Applications.Services;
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
            // The show callback gets a flag and the tag; the flag is expected true only on a tab's
            // first showing, hence the final "show A False".
            ITabItem lFirst = lService.AddTabItem("First", (f, t) => lCalls.Add("show " + t + " " + f), () => lCalls.Add("close First"), "A");
            ITabItem lSecond = lService.AddTabItem("Second", (f, t) => lCalls.Add("show " + t + " " + f), () => lCalls.Add("close Second"), "B");

            lService.SelectedTabItem = lFirst;
            lService.SelectedTabItem = lSecond;
            lService.SelectedTabItem = lFirst;

            // Each switch closes the tab being left before showing the new one; the first
            // selection closes nothing.
            Assert.Equal(new[] { "show A True", "close First", "show B True", "close Second", "show A False" }, lCalls);
            Assert.True(lFirst.IsSelected);
            Assert.False(lSecond.IsSelected);
        }

        [Fact]
        public void TabsKeepTheirOrderAndAreFoundShownAndSelectedByTag()
        {
            var lShown = new List<string>();
            DTabShowAction lShow = (f, t) => lShown.Add(t + " " + f);
            ITabService lService = Composition.Create().GetExportedValue<ITabService>();
            // The fourth argument is the position, given out of order to check that TabItems sorts
            // by it; B is added hidden.
            lService.AddTabItem("C", lShow, () => { }, 2, "C", true, null);
            lService.AddTabItem("A", lShow, () => { }, 0, "A", true, null);
            ITabItem lHidden = lService.AddTabItem("B", lShow, () => { }, 1, "B", false, null);

            Assert.Equal(new object[] { "A", "B", "C" }, lService.TabItems.Select(t => t.Tag));
            Assert.Same(lHidden, lService.FindTabItem("B"));
            Assert.Null(lService.FindTabItem("X"));

            lService.PerformSelectTabModule("B");
            Assert.True(lHidden.Visible && lHidden.IsSelected);
            // Making C visible also selects it; A is never selected, so its show callback never
            // runs.
            lService.SetTabVisibility("C", true);
            Assert.True(lService.FindTabItem("C").IsSelected);
            Assert.False(lHidden.IsSelected);
            Assert.Equal(new[] { "B True", "C True" }, lShown);
            // A negative position is refused.
            Assert.Throws<ArgumentException>(() => lService.AddTabItem("N", lShow, () => { }, -1, "N", true, null));
        }

        [Fact]
        public void WithADelayTheSelectionArrivesThroughTheCallersSynchronizationService()
        {
            var lCalls = new List<string>();
            var lSync = new CallerSynchronization();
            ITabService lService = Composition.Create().GetExportedValue<ITabService>();
            // With a nonzero delay the show callback is expected to run inside the service's
            // Invoke, which sets Invoking during the call.
            lService.SelectedTabItemDelay = 20;
            lService.ISynchronizationService = new Lazy<ISynchronizationService>(() => lSync);
            ITabItem lFirst = lService.AddTabItem("First", (f, t) => lCalls.Add(t + " invoked " + lSync.Invoking), () => lCalls.Add("close A"), "A");
            lService.AddTabItem("Second", (f, t) => lCalls.Add(t + " invoked " + lSync.Invoking), () => { }, "B");

            lService.SelectedTabItem = lFirst;
            // Done is set after Invoke returns, so this wait puts "A invoked True" before the tag
            // selection; the time limit keeps a missing call from hanging the test.
            Assert.True(lSync.Done.WaitOne(5000));
            // a selection by tag is the service's own: it does not wait
            lService.PerformSelectTabModule("B");

            Assert.Equal(new[] { "A invoked True", "close A", "B invoked False" }, lCalls);
        }

        [Fact]
        public void DeletingAsksTabDeletingRemovesTheTabAndSelectsTheOneBeforeTheSelectedOne()
        {
            // Delete indices are positions in TabItems and shift as tabs go: after C is removed, D
            // sits at 2 and A stays at 0.
            var lService = new CallerTabs();
            foreach (string lTag in new[] { "A", "B", "C", "D" })
                lService.AddTabItem(lTag, (f, t) => { }, () => { }, lTag);
            var lDeleted = new List<string>();
            lService.TabDeleting += (s, e) => e.Cancel = "B".Equals(e.TabTag);
            lService.TabDeleted += (s, e) => lDeleted.Add(e.TabIndex + " " + e.TabTag);

            Assert.False(lService.DeleteCommand.CanExecute(1));
            lService.DeleteCommand.Execute(1);
            // B survives even the command that skips CanExecute, so TabDeleting is expected to be
            // honoured on execution too.
            lService.DeleteCommandWithoutCanExecute.Execute(1);
            lService.DeleteCommand.Execute(2);
            // Deleting C at index 2 is expected to move the selection to B, the tab before it.
            Assert.Equal("B", lService.SelectedTabItem.Tag);
            lService.SelectedTabItem = lService.FindTabItem("D");
            lService.DeleteCommand.Execute(0);

            Assert.Equal(new[] { "2 C", "0 A" }, lDeleted);
            Assert.Equal(new object[] { "B", "D" }, lService.TabItems.Select(t => t.Tag));
            // deleting a tab that is not the selected one keeps the selection
            Assert.Equal("D", lService.SelectedTabItem.Tag);
            Assert.True(lService.FindTabItem("D").IsSelected);
        }

        private class CallerTabs : DeletableTabService
        {
        }

        /// <summary>
        /// Runs the delegate synchronously, flags Invoking around it and signals Done; all other
        /// members throw NotSupportedException, so any other use by the service surfaces as an
        /// exception.
        /// </summary>
        private class CallerSynchronization : ISynchronizationService
        {
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public bool Invoking;

            public object Invoke(Delegate aMethod)
            {
                Invoking = true;
                aMethod.DynamicInvoke();
                Invoking = false;
                Done.Set();
                return null;
            }

            public bool CheckAccess() => throw new NotSupportedException();
            public void DoEvents() => throw new NotSupportedException();
            public void ApplicationShutdown() => throw new NotSupportedException();
            public void BeginInvoke(Delegate aMethod) => throw new NotSupportedException();
            public void BeginInvoke(Delegate aMethod, params object[] aArgs) => throw new NotSupportedException();
            public void BeginInvoke(Delegate aMethod, object aArg) => throw new NotSupportedException();
            public object Invoke(Delegate aMethod, params object[] aArgs) => throw new NotSupportedException();
            public object Invoke(Delegate aMethod, object aArg) => throw new NotSupportedException();
        }
    }
}
