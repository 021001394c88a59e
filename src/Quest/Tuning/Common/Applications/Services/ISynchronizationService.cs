/*
 * Declares work on the service's owning thread. CheckAccess tells whether the caller is on it,
 * Invoke runs a delegate there and returns its result, and BeginInvoke queues one.
 */
using System;
namespace Quest.Tuning.Common.Applications.Services
{
    public interface ISynchronizationService
    {
        bool CheckAccess();
        void DoEvents();
        void ApplicationShutdown();

        void BeginInvoke(Delegate method);
        void BeginInvoke(Delegate method, params object[] args);
        void BeginInvoke(Delegate method, object arg);
        
        object Invoke(Delegate method);
        object Invoke(Delegate method, params object[] args);
        object Invoke(Delegate method, object arg);
    }
}
