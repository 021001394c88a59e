/*
 * Adapts the Dispatcher base class by forwarding its overridable hooks to MEF-supplied services.
 * Event pumping and asynchronous invocation go to ISynchronizationService, and error and exception
 * XML goes to IWpfErrHandlerService. Both services are held as Lazy exports, so neither is created
 * until a hook first reads its Value. Shutdown hands both exports back to the container and nulls
 * the fields.
 */
using System;
using Quest.Tuning.Common.Business;

namespace Quest.Tuning.Common.Applications
{
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;

    using Quest.Tuning.Common.Applications.Services;

    /// <summary>
    /// NonShared means every import of this class gets a new instance holding its own lazy service
    /// references.
    /// </summary>
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TWpfDispatcher : Dispatcher
    {
        #region Fields

        /// <summary>
        /// The container that produced the lazy exports; Shutdown needs it to release them.
        /// </summary>
        private readonly CompositionContainer FContainer;

        private Lazy<ISynchronizationService> FSynchronizationService;

        private Lazy<IWpfErrHandlerService> FWpfErrHandlerService;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public TWpfDispatcher(CompositionContainer aContainer,
            Lazy<ISynchronizationService> aSynchronizationService,
            Lazy<IWpfErrHandlerService> aWpfErrHandlerService)
        {
            this.FContainer = aContainer;

            this.FSynchronizationService = aSynchronizationService;
            this.FWpfErrHandlerService = aWpfErrHandlerService;
        }

        public void Shutdown()
        {
            this.FContainer.ReleaseExport<ISynchronizationService>(this.FSynchronizationService);
            // After this no hook has a service to forward to, so Shutdown must be the last call
            // made on the instance.
            this.FSynchronizationService = null;

            this.FContainer.ReleaseExport<IWpfErrHandlerService>(this.FWpfErrHandlerService);
            this.FWpfErrHandlerService = null;
        }

        #endregion

        #region IDispatcher implementations

        protected override void ApplicationDoEvent()
        {
            this.FSynchronizationService.Value.DoEvents();
        }

        protected override void BeginInvoke(Delegate method, params object[] args)
        {
            this.FSynchronizationService.Value.BeginInvoke(method, args);
        }

        /// <returns>True if it's Exception</returns>
        protected override bool HandleErrorAndException(string aXml, TProcessUpdateActivePage aProcessUpdateActiveTab)
        {
            // An exception report short-circuits here: the error handler runs only when
            // HandleExceptionXML returns false.
            if (this.FWpfErrHandlerService.Value.HandleExceptionXML(aXml))
            {
                return true;
            }
            
            // The result of HandleErrorXML is discarded; returning false only signals that the XML
            // was not handled as an exception.
            this.FWpfErrHandlerService.Value.HandleErrorXML(aXml, aProcessUpdateActiveTab);
            
            return false;
        }

        protected override bool HandleExceptionXML(string aXML)
        {
            return this.FWpfErrHandlerService.Value.HandleExceptionXML(aXML);
        }

        #endregion
    }
}
