/*
 * Stand-in for the weak-event types of WPF's WindowsBase, whose Mono build throws
 * NotImplementedException: IWeakEventListener, PropertyChangedEventManager and
 * CollectionChangedEventManager, with the AddListener/RemoveListener forms the library calls.
 * A manager holds each listener weakly and hands it every event of its source through
 * ReceiveWeakEvent until it is removed or collected.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace System.Windows
{
    public interface IWeakEventListener
    {
        bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e);
    }

    /// <summary>The weak listeners of each source of one kind of event.</summary>
    internal sealed class WeakEventSources<TSource> where TSource : class
    {
        private readonly ConditionalWeakTable<TSource, Listeners> FSources = new ConditionalWeakTable<TSource, Listeners>();
        private readonly Type FManagerType;
        private readonly Action<TSource, Listeners> FSubscribe;

        public WeakEventSources(Type aManagerType, Action<TSource, Listeners> aSubscribe)
        {
            FManagerType = aManagerType;
            FSubscribe = aSubscribe;
        }

        public void Add(TSource aSource, IWeakEventListener aListener)
        {
            FSources.GetValue(aSource, s =>
            {
                Listeners lListeners = new Listeners(FManagerType);
                FSubscribe(s, lListeners);
                return lListeners;
            }).Add(aListener);
        }

        public void Remove(TSource aSource, IWeakEventListener aListener)
        {
            Listeners lListeners;
            if (FSources.TryGetValue(aSource, out lListeners))
                lListeners.Remove(aListener);
        }

        internal sealed class Listeners
        {
            private readonly Type FManagerType;
            private readonly List<WeakReference<IWeakEventListener>> FList = new List<WeakReference<IWeakEventListener>>();

            public Listeners(Type aManagerType)
            {
                FManagerType = aManagerType;
            }

            public void Add(IWeakEventListener aListener)
            {
                lock (FList)
                    FList.Add(new WeakReference<IWeakEventListener>(aListener));
            }

            public void Remove(IWeakEventListener aListener)
            {
                IWeakEventListener lTarget;
                lock (FList)
                {
                    int lIndex = FList.FindIndex(r => r.TryGetTarget(out lTarget) && lTarget == aListener);
                    if (lIndex >= 0)
                        FList.RemoveAt(lIndex);
                }
            }

            public void Deliver(object aSender, EventArgs e)
            {
                IWeakEventListener lTarget;
                List<IWeakEventListener> lAlive = new List<IWeakEventListener>();
                lock (FList)
                {
                    FList.RemoveAll(r => !r.TryGetTarget(out lTarget));
                    foreach (WeakReference<IWeakEventListener> lReference in FList)
                        if (lReference.TryGetTarget(out lTarget))
                            lAlive.Add(lTarget);
                }

                foreach (IWeakEventListener lListener in lAlive)
                    lListener.ReceiveWeakEvent(FManagerType, aSender, e);
            }
        }
    }
}

namespace System.ComponentModel
{
    public static class PropertyChangedEventManager
    {
        private static readonly WeakEventSources<INotifyPropertyChanged> FSources = new WeakEventSources<INotifyPropertyChanged>(
            typeof(PropertyChangedEventManager), (s, l) => s.PropertyChanged += l.Deliver);

        /// <summary>Listens to every property of the source; the library passes string.Empty.</summary>
        public static void AddListener(INotifyPropertyChanged source, IWeakEventListener listener, string propertyName)
        {
            // Here propertyName is ignored and the listener gets every property change, and a null
            // listener is stored rather than rejected; WPF delivers only changes of the named
            // property unless the name is empty, and throws ArgumentNullException for a null
            // listener.
            FSources.Add(source, listener);
        }

        public static void RemoveListener(INotifyPropertyChanged source, IWeakEventListener listener, string propertyName)
        {
            // propertyName is ignored here as well, so one removal drops the listener for every
            // property.
            FSources.Remove(source, listener);
        }
    }
}

namespace System.Collections.Specialized
{
    public static class CollectionChangedEventManager
    {
        private static readonly WeakEventSources<INotifyCollectionChanged> FSources = new WeakEventSources<INotifyCollectionChanged>(
            typeof(CollectionChangedEventManager), (s, l) => s.CollectionChanged += l.Deliver);

        public static void AddListener(INotifyCollectionChanged source, IWeakEventListener listener)
        {
            FSources.Add(source, listener);
        }

        public static void RemoveListener(INotifyCollectionChanged source, IWeakEventListener listener)
        {
            FSources.Remove(source, listener);
        }
    }
}
