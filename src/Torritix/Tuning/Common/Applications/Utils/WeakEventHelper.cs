using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Torritix.Tuning.Common.Applications.Utils
{
    /// <summary>
    /// Helper class for attaching/removing leak-safe weak event handlers
    /// </summary>
    public class WeakEventHelper : IDisposable
    {
        #region members

        /// <summary>
        /// The list of property changed listeners.
        /// </summary>
        [NonSerialized]
        private readonly List<PropertyChangedEventListener> FPropertyChangedListeners = new List<PropertyChangedEventListener>();

        /// <summary>
        /// The list of collection changed listeners.
        /// </summary>
        [NonSerialized]
        private readonly List<CollectionChangedEventListener> FCollectionChangedListeners = new List<CollectionChangedEventListener>();

        #endregion

        #region PropertyChanged events listener methods

        /// <summary>
        /// Adds a leak-safe PropertyChanged listener
        /// </summary>
        /// <param name="source">the source of the PropertyChanged event to listen to</param>
        /// <param name="handler">the event handler being invoked</param>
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

            var listener = new PropertyChangedEventListener(source, handler);
            FPropertyChangedListeners.Add(listener);

            // add the internal event listener
            PropertyChangedEventManager.AddListener(source, listener, string.Empty);
        }

        /// <summary>
        /// Removes a leak-safe PropertyChanged listener from an event that has been attached with <see cref="AddWeakEventListener"/>.
        /// </summary>
        /// <param name="source">the source of the property changed event</param>
        /// <param name="handler">the event handler being invoked</param>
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

            var listener =
                FPropertyChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
            if (listener != null)
            {
                FPropertyChangedListeners.Remove(listener);

                // remove the internal event listener
                PropertyChangedEventManager.RemoveListener(source, listener, string.Empty);
            }
        }

        /// <summary>
        /// Removes a leak-safe PropertyChanged listener from an event that has been attached with <see cref="AddWeakEventListener"/>.
        /// </summary>
        /// <param name="handler">the event handler being invoked</param>
        public void RemoveWeakEventListener(PropertyChangedEventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            var listenersToRemove =
                FPropertyChangedListeners.Where(l => l.Handler == handler).ToArray();
            foreach (var listener in listenersToRemove)
            {
                // Remove listener from list first so that this handler is not called again by the
                // PropertyChangedEventManager, in case this event arrives before we unregister below.
                FPropertyChangedListeners.Remove(listener);

                // Then detach event from form
                PropertyChangedEventManager.RemoveListener(listener.Source, listener, string.Empty);
            }
        }

        #endregion

        #region CollectionChanged events listener methods

        /// <summary>
        /// Adds a leak-safe CollectionChanged listener
        /// </summary>
        /// <param name="source">the source of the CollectionChanged event to listen to</param>
        /// <param name="handler">the event handler being invoked</param>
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
            FCollectionChangedListeners.Add(listener);

            // add the internal event listener
            CollectionChangedEventManager.AddListener(source, listener);
        }

        /// <summary>
        /// Removes a leak-safe CollectionChanged listener from an event that has been attached with <see cref="AddWeakEventListener"/>.
        /// </summary>
        /// <param name="source">the source of the collection changed event</param>
        /// <param name="handler">the event handler being invoked</param>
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

            var listener =
                FCollectionChangedListeners.LastOrDefault(l => l.Source == source && l.Handler == handler);
            if (listener != null)
            {
                FCollectionChangedListeners.Remove(listener);

                // remove the internal event listener
                CollectionChangedEventManager.RemoveListener(source, listener);
            }
        }

        /// <summary>
        /// Removes a leak-safe CollectionChanged listener from an event that has been attached with <see cref="AddWeakEventListener"/>.
        /// </summary>
        /// <param name="handler">the event handler being invoked</param>
        public void RemoveWeakEventListener(NotifyCollectionChangedEventHandler handler)
        {
            if (handler == null)
            {
                throw new ArgumentNullException("handler");
            }

            var listenersToRemove =
                FCollectionChangedListeners.Where(l => l.Handler == handler).ToArray();
            foreach (var listener in listenersToRemove)
            {
                // Remove listener from list first so that this handler is not called again by the
                // CollectionChangedEventManager, in case this event arrives before we unregister below.
                FCollectionChangedListeners.Remove(listener);

                // Then detach event from form
                CollectionChangedEventManager.RemoveListener(listener.Source, listener);
            }
        }

        #endregion

        #region Close the Weak Event Helper Process

        /// <summary>
        /// This class is leak-safe and doesn't require detachment.
        /// </summary>
        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// Removes all listener objects.
        /// </summary>
        public void Clear()
        {
            if (FCollectionChangedListeners != null)
            {
                foreach (var listener in FCollectionChangedListeners)
                {
                    CollectionChangedEventManager.RemoveListener(listener.Source, listener);
                }

                FCollectionChangedListeners.Clear();
            }

            if (FPropertyChangedListeners != null)
            {
                foreach (var listener in FPropertyChangedListeners)
                {
                    PropertyChangedEventManager.RemoveListener(listener.Source, listener, string.Empty);
                }

                FPropertyChangedListeners.Clear();
            }
        }

        #endregion

        #region private classes

        /// <summary>
        /// This inner class keeps a reference to the event handler,
        /// so we get a weak reference to the event source.
        /// </summary>
        private class PropertyChangedEventListener : IWeakEventListener
        {
            #region members

            /// <summary>
            /// The event source.
            /// </summary>
            private readonly INotifyPropertyChanged source;

            /// <summary>
            /// The event handler.
            /// </summary>
            private readonly PropertyChangedEventHandler handler;

            #endregion

            #region properties

            /// <summary>
            /// Gets the source.
            /// </summary>
            public INotifyPropertyChanged Source
            {
                get { return source; }
            }

            /// <summary>
            /// Gets the handler.
            /// </summary>
            public PropertyChangedEventHandler Handler
            {
                get { return handler; }
            }

            #endregion

            #region construc & destruc

            /// <summary>
            /// Initializes a new instance of the <see cref="PropertyChangedEventListener"/> class.
            /// </summary>
            /// <param name="source">The source.</param>
            /// <param name="handler">The handler.</param>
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

            #endregion

            #region IWeakEventListener Members

            /// <summary>
            /// Receives events from the PropertyChangedEventManager.
            /// </summary>
            /// <param name="managerType">
            /// The type of the System.Windows.WeakEventManager calling this method.
            /// </param>
            /// <param name="sender">Object that originated the event.</param>
            /// <param name="e">Event data.</param>
            /// <returns>True if listener handled the event. It is considered an error by the System.Windows.WeakEventManager handling in WPF to register a listener for an event that the listener does not handle. Regardless, the method should return false if it receives an event that it does not recognize or handle.</returns>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                handler(sender, (PropertyChangedEventArgs)e);
                
                return true;
            }
            #endregion
        }

        /// <summary>
        /// This inner class keeps a reference to the event handler,
        /// so we get a weak reference to the event source.
        /// </summary>
        private class CollectionChangedEventListener : IWeakEventListener
        {
            #region members

            /// <summary>
            /// The event source.
            /// </summary>
            private readonly INotifyCollectionChanged source;

            /// <summary>
            /// The event handler.
            /// </summary>
            private readonly NotifyCollectionChangedEventHandler handler;

            #endregion

            #region properties

            /// <summary>
            /// Gets the source.
            /// </summary>
            public INotifyCollectionChanged Source
            {
                get { return source; }
            }

            /// <summary>
            /// Gets the handler.
            /// </summary>
            public NotifyCollectionChangedEventHandler Handler
            {
                get { return handler; }
            }

            #endregion

            #region construc & destruc

            /// <summary>
            /// Initializes a new instance of the <see cref="CollectionChangedEventListener"/> class.
            /// </summary>
            /// <param name="source">The source.</param>
            /// <param name="handler">The handler.</param>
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

            #endregion

            #region IWeakEventListener Members

            /// <summary>
            /// Receives events from the CollectionChangedEventManager.
            /// </summary>
            /// <param name="managerType">
            /// The type of the System.Windows.WeakEventManager calling this method.
            /// </param>
            /// <param name="sender">Object that originated the event.</param>
            /// <param name="e">Event data.</param>
            /// <returns>True if listener handled the event. It is considered an error by the System.Windows.WeakEventManager handling in WPF to register a listener for an event that the listener does not handle. Regardless, the method should return false if it receives an event that it does not recognize or handle.</returns>
            public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
            {
                handler(sender, (NotifyCollectionChangedEventArgs)e);
                
                return true;
            }
            #endregion
        }

        #endregion
    }
}
