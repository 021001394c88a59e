/*
 * Stand-in for the WPF Application Framework (System.Waf.Applications), which no package registry
 * serves: DataModel, IView, ViewModel, ViewModel<TView>, DelegateCommand and Controller, with the
 * members the library calls.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Waf.Foundation;
using System.Windows;
using System.Windows.Input;

namespace System.Waf.Applications
{
    public abstract class DataModel : Model
    {
    }

    /// <summary>A view that the caller hands in; the library asks nothing of it.</summary>
    public interface IView
    {
    }

    public abstract class ViewModel : Model
    {
        private readonly IView FView;

        protected ViewModel(IView aView)
        {
            FView = aView;
        }

        public object View
        {
            get { return FView; }
        }
    }

    public abstract class ViewModel<TView> : ViewModel where TView : IView
    {
        protected ViewModel(TView aView)
            : base(aView)
        {
        }

        public new TView View
        {
            get { return (TView)base.View; }
        }
    }

    /// <summary>An ICommand over delegates; Execute does nothing while CanExecute is false.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> FExecute;
        private readonly Func<object, bool> FCanExecute;

        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action aExecute)
            : this(aExecute, null)
        {
        }

        public DelegateCommand(Action<object> aExecute)
            : this(aExecute, null)
        {
        }

        public DelegateCommand(Action aExecute, Func<bool> aCanExecute)
            : this(p => aExecute(), aCanExecute == null ? (Func<object, bool>)null : p => aCanExecute())
        {
        }

        public DelegateCommand(Action<object> aExecute, Func<object, bool> aCanExecute)
        {
            FExecute = aExecute;
            FCanExecute = aCanExecute;
        }

        public bool CanExecute(object aParameter)
        {
            return FCanExecute == null || FCanExecute(aParameter);
        }

        public void Execute(object aParameter)
        {
            if (CanExecute(aParameter))
                FExecute(aParameter);
        }

        public void RaiseCanExecuteChanged()
        {
            EventHandler lHandler = CanExecuteChanged;
            if (lHandler != null)
                lHandler(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Base of the controllers. A listener added with AddWeakEventListener lives as long as the
    /// controller, and the source holds it only weakly.
    /// </summary>
    public abstract class Controller
    {
        private readonly List<IWeakEventListener> FListeners = new List<IWeakEventListener>();

        protected void AddWeakEventListener(INotifyPropertyChanged aSource, PropertyChangedEventHandler aHandler)
        {
            PropertyChangedListener lListener = new PropertyChangedListener(aHandler);
            FListeners.Add(lListener);
            PropertyChangedEventManager.AddListener(aSource, lListener, string.Empty);
        }

        private class PropertyChangedListener : IWeakEventListener
        {
            private readonly PropertyChangedEventHandler FHandler;

            public PropertyChangedListener(PropertyChangedEventHandler aHandler)
            {
                FHandler = aHandler;
            }

            public bool ReceiveWeakEvent(Type aManagerType, object aSender, EventArgs e)
            {
                FHandler(aSender, (PropertyChangedEventArgs)e);
                return true;
            }
        }
    }
}
