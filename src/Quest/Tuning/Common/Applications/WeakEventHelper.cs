/*
 * Subscribes handlers to PropertyChanged and CollectionChanged through WPF's weak event managers,
 * so the event source holds no strong reference to the listener. Each Add wraps the handler in a
 * private IWeakEventListener, stores the wrapper in a list and registers it with the matching
 * manager. The list keeps each wrapper alive, since the managers reference listeners only weakly.
 * Removal finds wrappers either by source and handler or by handler alone, unregisters them and
 * drops them from the list. Dispose and Clear unregister every remaining wrapper.
 */
namespace Quest.Tuning.Common.Applications
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;

    public class WeakEventHelper : IDisposable
    {
        #region Fields
        
        /// <summary>
        /// Strong references to every registered property-changed wrapper; without them the
        /// wrappers could be garbage collected and events would stop being delivered.
        /// </summary>
        [NonSerialized]
        private readonly List<PropertyChangedEventListener> FPropertyChangedListeners = new List<PropertyChangedEventListener>();

        /// <summary>
        /// Plays the same role for collection-changed wrappers.
        /// </summary>
        [NonSerialized]
        private readonly List<CollectionChangedEventListener> FCollectionChangedListeners = new List<CollectionChangedEventListener>();

        #endregion

        public void AddWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // A new wrapper is created on every call, so adding the same source and handler twice
            // registers two listeners and the handler runs twice per event.
            var lListener = new PropertyChangedEventListener(source, handler);
            this.FPropertyChangedListeners.Add(lListener);
            // An empty property name subscribes to changes of every property on the source.
            PropertyChangedEventManager.AddListener(source, lListener, string.Empty);
        }

        public void RemoveWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Matching uses reference equality for the source and delegate equality for the
            // handler. LastOrDefault picks the newest match, so with duplicates each call removes
            // one registration, newest first.
            PropertyChangedEventListener lListener = FPropertyChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
            // A pair that was never added is ignored without error.
            if (lListener != null)
            {
                FPropertyChangedListeners.Remove(lListener);

                PropertyChangedEventManager.RemoveListener(source, lListener, string.Empty);
            }
        }

        public void RemoveWeakEventListener(PropertyChangedEventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // ToArray snapshots the matches so the list can be modified inside the loop; every
            // wrapper with this handler is removed, whatever source it was registered on.
            foreach (var lListener in FPropertyChangedListeners.Where(l => l.Handler == handler).ToArray())
            {
                FPropertyChangedListeners.Remove(lListener);
                PropertyChangedEventManager.RemoveListener(lListener.Source, lListener, string.Empty);
            }
        }

        public void AddWeakEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            var listener = new CollectionChangedEventListener(source, handler);
            this.FCollectionChangedListeners.Add(listener);
            // CollectionChangedEventManager takes no property filter, so every collection change
            // is delivered.
            CollectionChangedEventManager.AddListener(source, listener);
        }

        public void RemoveWeakEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // Removes a single registration, newest first, in the same way as the property-changed
            // overload.
            CollectionChangedEventListener listener = FCollectionChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
            if (listener != null)
            {
                FCollectionChangedListeners.Remove(listener);
                CollectionChangedEventManager.RemoveListener(source, listener);
            }
        }

        public void RemoveWeakEventListener(NotifyCollectionChangedEventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            // The snapshot again allows removal while iterating; each wrapper is unregistered from
            // its own recorded source.
            foreach (var listener in FCollectionChangedListeners.Where(l => l.Handler == handler).ToArray())
            {
                FCollectionChangedListeners.Remove(listener);
                CollectionChangedEventManager.RemoveListener(listener.Source, listener);
            }
        }

        /// <summary>
        /// Releases the resources that are used by the object.
        /// </summary>
        public void Dispose()
        {
            // Only unregisters; the lists are emptied, not discarded, so listeners can be added
            // again afterwards.
            this.Clear();
        }

        /// <summary>
        /// Releases the resources that are used by the object.
        /// </summary>
        public void Clear()
        {
            // Each wrapper is unregistered from the source it recorded before the list is emptied;
            // enumerating is possible because RemoveListener does not modify these lists.
            if (this.FCollectionChangedListeners != null)
            {
                foreach (var listener in this.FCollectionChangedListeners)
                {
                    CollectionChangedEventManager.RemoveListener(listener.Source, listener);
                }
                this.FCollectionChangedListeners.Clear();
            }
            if (this.FPropertyChangedListeners != null)
            {
                foreach (var listener in this.FPropertyChangedListeners)
                {
                    PropertyChangedEventManager.RemoveListener(listener.Source, listener, string.Empty);
                }
                this.FPropertyChangedListeners.Clear();
            }
        }

        /// <summary>
        /// Adapts a PropertyChangedEventHandler to IWeakEventListener and records its source, so
        /// removal by handler alone can still unregister from the right source.
        /// </summary>
        private class PropertyChangedEventListener : IWeakEventListener
        {
            private readonly INotifyPropertyChanged source;
            private readonly PropertyChangedEventHandler handler;

            /// <summary>
            /// Repeats the helper's null checks, so a wrapper never holds a null source or handler.
            /// </summary>
            public PropertyChangedEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
            {
                if (source == null)
                {
                    throw new ArgumentNullException("source");
                }
                if (handler == null)
                {
                    throw new ArgumentNullException("handler");
                }
                this.source = source;
                this.handler = handler;
            }

            public INotifyPropertyChanged Source
            {
                get { return this.source; }
            }

            public PropertyChangedEventHandler Handler
            {
                get { return this.handler; }
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                // The cast relies on this wrapper being registered only with
                // PropertyChangedEventManager. Returning true tells the manager the event was
                // handled.
                this.handler(sender, (PropertyChangedEventArgs)e);
                return true;
            }
        }

        /// <summary>
        /// Adapts a NotifyCollectionChangedEventHandler to IWeakEventListener in the same way,
        /// recording its source for later unregistration.
        /// </summary>
        private class CollectionChangedEventListener : IWeakEventListener
        {
            private readonly INotifyCollectionChanged source;
            private readonly NotifyCollectionChangedEventHandler handler;

            public CollectionChangedEventListener(INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
            {
                if (source == null)
                {
                    throw new ArgumentNullException("source");
                }
                if (handler == null)
                {
                    throw new ArgumentNullException("handler");
                }
                this.source = source;
                this.handler = handler;
            }

            public INotifyCollectionChanged Source
            {
                get { return this.source; }
            }

            public NotifyCollectionChangedEventHandler Handler
            {
                get { return this.handler; }
            }

            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                // The cast relies on registration only with CollectionChangedEventManager; true
                // reports the event as handled.
                this.handler(sender, (NotifyCollectionChangedEventArgs)e);
                return true;
            }
        }
    }
}
