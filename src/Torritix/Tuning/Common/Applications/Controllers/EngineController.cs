/*
 * Base for controllers whose work runs on a dispatcher taken from a composition container. Two
 * constructors pass the module and queue settings to InitializeBaseController, and the shorter of
 * these supplies an empty per-queue thread count array. The container-only constructor skips that
 * setup entirely. The request-processing overrides do nothing and return null, so a derived class
 * overrides only the requests it handles.
 */
using Torritix.Tuning.Common.Business;
using System.ComponentModel.Composition.Hosting;

namespace Torritix.Tuning.Common.Applications.Controllers
{
  public abstract class EngineController : BaseController
  {
    readonly CompositionContainer FContainer;

    protected CompositionContainer CompositionContainer
    {
      get
      {
        return FContainer;
      }
    }

    public EngineController(CompositionContainer aContainer, TMessageLocation aBaseModule, int aNumOfDispatcherQueue) :
      this(aContainer, aBaseModule, aNumOfDispatcherQueue, new int[0])
    {
    }

    public EngineController(CompositionContainer aContainer, TMessageLocation aBaseModule, int aNumOfDispatcherQueue, int[] aNumberOfThreadCountInQueue)
    {
      FContainer = aContainer;
      base.InitializeBaseController(aBaseModule, null, aNumOfDispatcherQueue, aNumberOfThreadCountInQueue);
    }

    public EngineController(CompositionContainer aContainer)
    {
      FContainer = aContainer;
    }

    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);
    }

    protected override Dispatcher CreateDispatcher()
    {
      // Each call asks the container for a TWpfDispatcher export, so whether dispatchers are
      // shared follows that export's creation policy.
      return FContainer.GetExportedValue<TWpfDispatcher>();
    }      

    #region Abstract methods

    public override void ProcessUpdateActiveTab(string aXML)
    {
    }

    public override object ProcessControllerRequest(object aCommand, object aMessage)
    {
      return null;
    }

    public override object ProcessUIRequest_DispatcherLinkup(object aCommand, object aMessage)
    {
      return null;
    }

    public override object ProcessBroadcastRequest(object aCommand, object aMessage)
    {
      return null;
    }

    #endregion
  }
}
