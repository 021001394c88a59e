/*
 * Drives the key locking of a module service through its IConcurrentProvider and through the
 * module itself. A key or key group added for one holder refuses any further add, even the
 * holder's own, and keeps ConcurrentHit true until that holder removes it. A remove by another
 * object changes nothing, and a cancel frees the key for anyone.
 */
using System.Collections.Generic;
using Torritix.Tuning.Common.Applications.Services;
using Torritix.Tuning.Common.Business.Concurrent;
using Xunit;

namespace Torritix.Tests
{
    public class ConcurrencyTests
    {
        /// <summary>
        /// Module with no concurrent rules; Cancel reaches the protected Concurrent call so the
        /// test can release keys without being their holder.
        /// </summary>
        private class Module : BaseModuleService
        {
            protected override void AddConcurrentRules()
            {
            }

            public void Cancel(List<string> aKeys)
            {
                Concurrent(aKeys, null, ConcurrentAction.Cancel);
            }
        }

        private static List<string> Keys(params string[] aKeys)
        {
            return new List<string>(aKeys);
        }

        [Fact]
        public void AKeyInProcessingRefusesASecondAddUntilRemoved()
        {
            var lModule = new Module();
            var lChanges = new List<string>();
            // Records the module's current action on each PropertyChanged for it. The expected
            // list at the end holds one entry per add or remove call, the refused add included,
            // and none for the Hit and NoHit checks.
            lModule.PropertyChanged += (s, e) => { if (e.PropertyName == "CurrentConcurrentAction") lChanges.Add(lModule.CurrentConcurrentAction.ToString()); };
            IConcurrentProvider lProvider = lModule.ConcurrentProvider;
            object lFirst = "first", lSecond = "second";

            Assert.True(lProvider.ConcurrentAdd("T1", lFirst));
            Assert.False(lProvider.ConcurrentAdd("T1", lSecond));
            Assert.True(lProvider.ConcurrentHit("T1", lSecond));
            Assert.False(lProvider.ConcurrentNoHit("T1", lSecond));
            lProvider.ConcurrentRemove("T1", lFirst);
            Assert.True(lProvider.ConcurrentNoHit("T1", lSecond));
            Assert.False(lProvider.ConcurrentHit("T1", lSecond));
            Assert.True(lProvider.ConcurrentAdd("T1", lSecond));

            // Two groups, A alone and B with C: adding them takes all three keys for lFirst, and
            // removing the same groups frees them together.
            var lGroups = new List<List<string>> { Keys("A"), Keys("B", "C") };
            Assert.True(lProvider.ConcurrentAdd(lGroups, lFirst));
            Assert.True(lProvider.ConcurrentHit("A", lSecond));
            Assert.True(lProvider.ConcurrentHit("C", lSecond));
            lProvider.ConcurrentRemove(lGroups, lFirst);
            Assert.True(lProvider.ConcurrentNoHit(Keys("A", "B", "C"), lSecond));

            Assert.Equal(new[] { "Add", "Add", "Remove", "Add", "Add", "Remove" }, lChanges);
        }

        [Fact]
        public void OnlyTheHolderRemovesAPartlyHeldAddHoldsNoneAndCancelReleasesAll()
        {
            var lModule = new Module();
            object lFirst = "first", lSecond = "second";
            Assert.True(lModule.ConcurrentAdd("T1", lFirst));

            Assert.False(lModule.ConcurrentAdd("T1", lFirst));
            // A single list is refused when any of its keys is held, here T1, and the free T2 is
            // not taken either, as the NoHit check below shows.
            Assert.False(lModule.ConcurrentAdd(Keys("T2", "T1"), lSecond));
            // a group refused before a group that is free refuses the whole request
            Assert.False(lModule.ConcurrentAdd(new List<List<string>> { Keys("T1"), Keys("T3") }, lSecond));
            Assert.True(lModule.ConcurrentNoHit("T2", lFirst));
            Assert.True(lModule.ConcurrentHit("T1", lFirst));

            // Removing with lSecond, which does not hold T1, leaves T1 held.
            lModule.ConcurrentRemove("T1", lSecond);
            Assert.True(lModule.ConcurrentHit("T1", lSecond));

            // Cancel frees T1 without naming the holder, so lSecond can then take it.
            lModule.Cancel(Keys("T1"));
            Assert.True(lModule.ConcurrentAdd("T1", lSecond));
        }
    }
}
