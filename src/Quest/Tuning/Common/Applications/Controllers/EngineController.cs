/*
 * Supplies a base controller that keeps the MEF composition container it is built with and exposes
 * it to subclasses. The two initializing constructors store the container before calling
 * InitializeBaseController with no TExecuteInUI, while the container-only constructor just stores
 * it. CreateDispatcher later pulls the dispatcher out of that same container, so the container
 * must hold a TWpfDispatcher export before a dispatcher is requested.
 */
using System.ComponentModel.Composition.Hosting;
using Quest.Tuning.Common.Business;

namespace Quest.Tuning.Common.Applications.Controllers
{   
    /// <summary>
    /// This controller provide basic capability for Quest.Tuning.Common.Business.BaseController.
    ///   It provide
    ///      1.  mef container which provide dependent MEF class import function
    /// </summary>
    public abstract class EngineController : Quest.Tuning.Common.Business.BaseController
    {
        private readonly CompositionContainer FContainer;
        
        protected CompositionContainer CompositionContainer
        {
            get { return FContainer; }
        }
        
        /// <summary>
        /// Passes an empty thread-count array to the full constructor.
        /// </summary>
        public EngineController(CompositionContainer aContainer, TMessageLocation aBaseModule, int aNumOfDispatcherQueue)
            : this(aContainer, aBaseModule, aNumOfDispatcherQueue, new int[] {})
        {
        }
    
        public EngineController(CompositionContainer aContainer, TMessageLocation aBaseModule, int aNumOfDispatcherQueue, int[] aNumberOfThreadCountInQueue)
        {
            FContainer = aContainer;

            // Here must initialize base controller with no ExecuteInUI, so that no DispatcherHandle will be created.
            // subClass can choose which ExecuteInUI they want BaseEngineController to create.
            // All DataFlow should call ExecuteInUI.EnterUI to check if caller is in UI thread or not
            base.InitializeBaseController(aBaseModule, (TExecuteInUI)null, aNumOfDispatcherQueue, aNumberOfThreadCountInQueue);
        }
    
        /// <summary>
        /// Only stores the container; InitializeBaseController is not called on this path.
        /// </summary>
        public EngineController(CompositionContainer aContainer)
        {
            FContainer = aContainer;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Resolves the dispatcher from the container; MEF's GetExportedValue throws if there is no
        /// TWpfDispatcher export or more than one.
        /// </summary>
        protected override Quest.Tuning.Common.Business.Dispatcher CreateDispatcher()
        {
            return FContainer.GetExportedValue<TWpfDispatcher>();
        }

        /// <summary>
        /// These overrides do nothing: tab updates are ignored and each request handler returns
        /// null, so a subclass overrides just the handlers it uses.
        /// </summary>
        public override void ProcessUpdateActiveTab(string aXML)
        {
        }

        public override object ProcessControllerRequest (object aCommand, object aMessage)
        {
            return null;
        }
        public override object ProcessUIRequest_DispatcherLinkup (object aCommand, object aMessage)
        {
            return null;
        }
        public override object ProcessBroadcastRequest(object aCommand, object aMessage)
        {
            return null;
        }
    }

}
