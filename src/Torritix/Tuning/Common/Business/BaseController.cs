using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// A module's controller: registered under its location from its initialization until it is
    /// disposed, it answers the requests sent to that location and the broadcasts, and gets engine
    /// XML onto its active tab through its dispatcher.
    /// </summary>
    public abstract class BaseController : IDisposable
    {
        private static readonly Dictionary<TMessageLocation, BaseController> FControllers = new Dictionary<TMessageLocation, BaseController>();

        private TMessageLocation? FLocation;
        private Dispatcher FDispatcher;

        protected abstract Dispatcher CreateDispatcher();

        public abstract void ProcessUpdateActiveTab(string aXML);

        public abstract object ProcessControllerRequest(object aCommand, object aMessage);

        public abstract object ProcessUIRequest_DispatcherLinkup(object aCommand, object aMessage);

        public abstract object ProcessBroadcastRequest(object aCommand, object aMessage);

        /// <summary>
        /// Registers the controller under its location. Given a TExecuteInUI, it makes its
        /// dispatcher now; else on the first need of it.
        /// </summary>
        /// <param name="aLocation">The module the controller serves</param>
        /// <param name="aExecuteInUI">The UI-thread helper, or null</param>
        /// <param name="aNumOfDispatcherQueue">The number of dispatcher queues</param>
        /// <param name="aNumberOfThreadCountInQueue">The threads of each queue</param>
        protected void InitializeBaseController(TMessageLocation aLocation, TExecuteInUI aExecuteInUI, int aNumOfDispatcherQueue, int[] aNumberOfThreadCountInQueue)
        {
            FLocation = aLocation;
            lock (FControllers)
                FControllers[aLocation] = this;
            if (aExecuteInUI != null)
                FDispatcher = CreateDispatcher();
        }

        /// <summary>
        /// Gets the dispatcher, made on the first need of it
        /// </summary>
        protected Dispatcher Dispatcher
        {
            get
            {
                if (FDispatcher == null)
                    FDispatcher = CreateDispatcher();
                return FDispatcher;
            }
        }

        /// <summary>
        /// Sends a request to the controller registered at the location and answers its answer;
        /// null when none is there.
        /// </summary>
        public static object SendRequest(TMessageLocation aLocation, object aCommand, object aMessage)
        {
            BaseController lController;
            lock (FControllers)
                FControllers.TryGetValue(aLocation, out lController);
            return lController == null ? null : lController.ProcessControllerRequest(aCommand, aMessage);
        }

        /// <summary>
        /// Sends a request to every registered controller
        /// </summary>
        public static void Broadcast(object aCommand, object aMessage)
        {
            List<BaseController> lControllers;
            lock (FControllers)
                lControllers = FControllers.Values.ToList();
            foreach (BaseController lController in lControllers)
                lController.ProcessBroadcastRequest(aCommand, aMessage);
        }

        /// <summary>
        /// A request from the UI, linked up through the dispatcher
        /// </summary>
        public object SendUIRequest(object aCommand, object aMessage)
        {
            return ProcessUIRequest_DispatcherLinkup(aCommand, aMessage);
        }

        /// <summary>
        /// Engine XML for this controller: through the dispatcher to ProcessUpdateActiveTab
        /// </summary>
        /// <returns>True when the XML was an exception</returns>
        public bool ReceiveEngineXML(string aXML)
        {
            return Dispatcher.DispatchXML(aXML, ProcessUpdateActiveTab);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (FLocation == null)
                return;
            lock (FControllers)
            {
                BaseController lRegistered;
                if (FControllers.TryGetValue(FLocation.Value, out lRegistered) && lRegistered == this)
                    FControllers.Remove(FLocation.Value);
            }
            FLocation = null;
        }
    }
}
