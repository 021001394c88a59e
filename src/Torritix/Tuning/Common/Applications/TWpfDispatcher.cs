/*
 * Adapts the Dispatcher base class to WPF by forwarding event pumping, asynchronous invocation and
 * error handling to services resolved lazily from the MEF container. NonShared creation gives each
 * importer its own dispatcher, and Shutdown hands both service exports back to the container.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Waf.Applications;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.Common.Business.Utility;

namespace Torritix.Tuning.Common.Applications
{
    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TWpfDispatcher : Dispatcher
    {
        private readonly CompositionContainer FContainer;
        private Lazy<Services.ISynchronizationService> FSynchronizationService;
        private Lazy<Services.IWpfErrHandlerService> FWpfErrHandlerService;

        [ImportingConstructor]
        public TWpfDispatcher(CompositionContainer aContainer,
                              Lazy<Services.ISynchronizationService> aSynchronizationService,
                              Lazy<Services.IWpfErrHandlerService> aWpfErrHandlerService)
        {
            FContainer = aContainer;
            FSynchronizationService = aSynchronizationService;
            FWpfErrHandlerService = aWpfErrHandlerService;
        }

        /// <summary>
        /// Releases both exports and nulls the fields, so the overrides below must not run after
        /// Shutdown; each would dereference a null field.
        /// </summary>
        public void Shutdown()
        {
            FContainer.ReleaseExport(FSynchronizationService);
            FSynchronizationService = null;
            FContainer.ReleaseExport(FWpfErrHandlerService);
            FWpfErrHandlerService = null;
        }

        #region Virtuals
        protected override void ApplicationDoEvent()
        {
            FSynchronizationService.Value.DoEvents();
        }

        protected override void BeginInvoke(System.Delegate method, params object[] args)
        {
            FSynchronizationService.Value.BeginInvoke(method, args);
        }

        /// <summary>
        /// The XML is first offered to the exception handler; if that returns true, this returns
        /// true without calling HandleErrorXML. Otherwise the XML is handled as an error with the
        /// active page callback, and false is returned.
        /// </summary>
        protected override Boolean HandleErrorAndException(String aXml, TProcessUpdateActivePage aProcessUpdateActiveTab)
        {
            if (FWpfErrHandlerService.Value.HandleExceptionXML(aXml))
            {
                return true;
            }

            FWpfErrHandlerService.Value.HandleErrorXML(aXml, aProcessUpdateActiveTab);
            return false;
        }

        protected override Boolean HandleExceptionXML(String aXML)
        {
            return FWpfErrHandlerService.Value.HandleExceptionXML(aXML);
        }
        #endregion Virtuals
    }
}
