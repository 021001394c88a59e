/*
 * Checks WeakEventHelper for property-change and collection-change sources. Listeners added per
 * source hear events until they are removed for one source, removed from every source by handler
 * alone, or dropped by Clear or Dispose. Every add or remove overload refuses null arguments with
 * ArgumentNullException. Handlers write what they hear into a list that is compared with the
 * expected order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using Torritix.Tuning.Common.Applications.Utils;
using Xunit;

namespace Torritix.Tests
{
    public class WeakEventHelperTests
    {
        /// <summary>
        /// Minimal source whose Raise reports its Name as the property name, so recorded entries
        /// tell which source fired.
        /// </summary>
        private class Source : INotifyPropertyChanged
        {
            public string Name;
            public event PropertyChangedEventHandler PropertyChanged;
            public void Raise() => PropertyChanged(this, new PropertyChangedEventArgs(Name));
        }

        [Fact]
        public void PropertyListenersHearUntilRemovedBySourceAndHandlerByHandlerOrClear()
        {
            var lHeard = new List<string>();
            var lFirst = new Source { Name = "first" };
            var lSecond = new Source { Name = "second" };
            PropertyChangedEventHandler lOne = (s, e) => lHeard.Add("one " + e.PropertyName);
            PropertyChangedEventHandler lTwo = (s, e) => lHeard.Add("two " + e.PropertyName);
            var lHelper = new WeakEventHelper();
            // lOne listens on both sources and lTwo only on the first, so each removal shows which
            // registrations it touched.
            lHelper.AddWeakEventListener(lFirst, lOne);
            lHelper.AddWeakEventListener(lSecond, lOne);
            lHelper.AddWeakEventListener(lFirst, lTwo);
            // the managers hold listeners weakly: the helper keeps them
            GC.Collect();
            GC.WaitForPendingFinalizers();

            lFirst.Raise();
            lSecond.Raise();
            // Removing by source and handler drops only lOne on lFirst; lOne keeps hearing
            // lSecond.
            lHelper.RemoveWeakEventListener(lFirst, lOne);
            lFirst.Raise();
            lSecond.Raise();
            // Removing by handler alone drops lOne from every source, leaving lTwo on lFirst until
            // Clear removes it.
            lHelper.RemoveWeakEventListener(lOne);
            lFirst.Raise();
            lSecond.Raise();
            lHelper.Clear();
            lFirst.Raise();

            Assert.Equal(new[] { "one first", "two first", "one second", "two first", "one second", "two first" }, lHeard);
        }

        [Fact]
        public void CollectionListenersHearUntilRemovedOrDisposedAndNullsAreRefused()
        {
            var lHeard = new List<string>();
            var lFirst = new ObservableCollection<string>();
            var lSecond = new ObservableCollection<string>();
            // NewItems[0] is the added string, so each entry pairs the handler with the item.
            NotifyCollectionChangedEventHandler lOne = (s, e) => lHeard.Add("one " + e.NewItems[0]);
            NotifyCollectionChangedEventHandler lTwo = (s, e) => lHeard.Add("two " + e.NewItems[0]);
            var lHelper = new WeakEventHelper();
            lHelper.AddWeakEventListener(lFirst, lOne);
            lHelper.AddWeakEventListener(lSecond, lOne);
            lHelper.AddWeakEventListener(lFirst, lTwo);

            lFirst.Add("a");
            lHelper.RemoveWeakEventListener(lFirst, lOne);
            lFirst.Add("b");
            lSecond.Add("c");
            // After this lSecond has no listener, so "d" is never heard; Dispose then drops lTwo,
            // so "e" is not heard either.
            lHelper.RemoveWeakEventListener(lOne);
            lSecond.Add("d");
            lHelper.Dispose();
            lFirst.Add("e");

            Assert.Equal(new[] { "one a", "two a", "two b", "one c" }, lHeard);

            var lSource = new Source();
            PropertyChangedEventHandler lProperty = (s, e) => { };
            // These calls run on the already disposed helper, so the null checks are expected
            // regardless of disposal.
            foreach (Action lCall in new Action[]
            {
                () => lHelper.AddWeakEventListener((INotifyPropertyChanged)null, lProperty),
                () => lHelper.AddWeakEventListener(lSource, (PropertyChangedEventHandler)null),
                () => lHelper.RemoveWeakEventListener((INotifyPropertyChanged)null, lProperty),
                () => lHelper.RemoveWeakEventListener(lSource, (PropertyChangedEventHandler)null),
                () => lHelper.RemoveWeakEventListener((PropertyChangedEventHandler)null),
                () => lHelper.AddWeakEventListener((INotifyCollectionChanged)null, lOne),
                () => lHelper.AddWeakEventListener(lFirst, (NotifyCollectionChangedEventHandler)null),
                () => lHelper.RemoveWeakEventListener((INotifyCollectionChanged)null, lOne),
                () => lHelper.RemoveWeakEventListener(lFirst, (NotifyCollectionChangedEventHandler)null),
                () => lHelper.RemoveWeakEventListener((NotifyCollectionChangedEventHandler)null)
            })
                Assert.Throws<ArgumentNullException>(lCall);
        }
    }
}
