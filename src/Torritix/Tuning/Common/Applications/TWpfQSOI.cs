/*
 * Supplies the WPF side of TBaseQSOI: it pumps events through the synchronization service, builds
 * TCopyData from a container-supplied control, and loads the engine on the synchronization
 * service's thread. It is a Shared MEF part, so the container hands out one instance.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.Common.Business.Utility;

namespace Torritix.Tuning.Common.Applications
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export]
    public class TWpfQSOI : TBaseQSOI
    {
        private readonly CompositionContainer FContainer;
        private Lazy<Services.ISynchronizationService> FSynchronizationService;
        private Lazy<ICopyDataControl> FCopyDataControl;

        /// <summary>
        /// Leaves FContainer and FSynchronizationService null; with the service null,
        /// LoadEngineSynchronization returns IntPtr.Zero.
        /// </summary>
        public TWpfQSOI() : base() { }

        [ImportingConstructor]
        public TWpfQSOI(CompositionContainer aContainer)
            : this()
        {
            FContainer = aContainer;
            FSynchronizationService = FContainer.GetExport<Services.ISynchronizationService>();
        }

        public void Shutdown()
        {
            // An export is released only if its Value was created; a Lazy that was never read is
            // not released.
            if (FSynchronizationService != null && FSynchronizationService.IsValueCreated)
            {
                FContainer.ReleaseExport(FSynchronizationService);
                FSynchronizationService = null;
            }

            if (FCopyDataControl != null && FCopyDataControl.IsValueCreated)
            {
                FContainer.ReleaseExport(FCopyDataControl);
                FCopyDataControl = null;
            }
        }

        #region Virtuals
        protected override void ApplicationDoEvent()
        {
            FSynchronizationService.Value.DoEvents();
        }

        protected override TCopyData CreateCopyData()
        {
            // Each call requests a fresh export and stores it in the field, and Shutdown releases
            // whichever one the field holds at that time.
            FCopyDataControl = FContainer.GetExport<ICopyDataControl>();
            return new TCopyData(FCopyDataControl.Value);
        }

        protected override IntPtr LoadEngineSynchronization(TBaseCommon.ProductModule aModule, EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication)
        {
            IntPtr result = IntPtr.Zero;

            if (FSynchronizationService != null)
            {
                // Off the synchronization service's thread, base.LoadEngine is marshalled through
                // Invoke and its boxed result cast back to IntPtr; on that thread it is called
                // directly.
                if (!FSynchronizationService.Value.CheckAccess())
                {
                    Func<TBaseCommon.ProductModule, EngineEventHandler, EngineEventHandler, EngineEventHandler, IntPtr> lmethod = base.LoadEngine;
                    result = (IntPtr)FSynchronizationService.Value.Invoke(lmethod, aModule, aOnProgress, aOnComplete,
                                                                          aOnLostCommunication);
                }
                else
                {
                    result = base.LoadEngine(aModule, aOnProgress, aOnComplete, aOnLostCommunication);
                }
            }

            return result;
        }
        #endregion Virtuals
    }
}
