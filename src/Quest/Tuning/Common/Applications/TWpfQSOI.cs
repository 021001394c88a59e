/*
 * Specialises TBaseQSOI as one shared instance whose event pumping, copy-data creation and engine
 * loading go through MEF services. The container-taking constructor fetches the
 * ISynchronizationService export, and CreateCopyData fetches ICopyDataControl on demand. Shutdown
 * releases whichever of those exports was obtained. LoadEngineSynchronization routes LoadEngine
 * onto the synchronization service's thread when the caller is elsewhere.
 */
using Quest.Tuning.Common.Business;

namespace Quest.Tuning.Common.Applications
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;

    using Quest.Tuning.Common.Applications.Services;

    [Export]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TWpfQSOI : TBaseQSOI
    {
        #region Fields

        private readonly CompositionContainer FContainer;
        private Lazy<ISynchronizationService> FSynchronizationService;
        private Lazy<ICopyDataControl> FCopyDataControl;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the container and services unset; with only this constructor,
        /// LoadEngineSynchronization returns IntPtr.Zero without loading anything.
        /// </summary>
        public TWpfQSOI()
        {
        }

        [ImportingConstructor]
        public TWpfQSOI(CompositionContainer aContainer): this()
        {
            this.FContainer = aContainer;
            // GetExport returns a Lazy, so the service instance is only created on the first Value
            // access.
            this.FSynchronizationService = this.FContainer.GetExport<ISynchronizationService>();         
        }

        public void Shutdown()
        {
            this.FContainer.ReleaseExport(this.FSynchronizationService);
            this.FSynchronizationService = null;

            // The copy-data export exists only once CreateCopyData has run, hence the null check.
            if (this.FCopyDataControl != null)
                this.FContainer.ReleaseExport<ICopyDataControl>(this.FCopyDataControl);
            this.FCopyDataControl = null;
        }

        #endregion

        protected override void ApplicationDoEvent()
        {
            this.FSynchronizationService.Value.DoEvents();
        }

        protected override TCopyData CreateCopyData()
        {
            // Each call fetches a fresh export and overwrites the field, so Shutdown releases only
            // the most recent one.
            this.FCopyDataControl = this.FContainer.GetExport<ICopyDataControl>();
        
            return new TCopyData(this.FCopyDataControl.Value);
        }

        protected override IntPtr LoadEngineSynchronization(TBaseCommon.ProductModule aModule,
            EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication)
        {
            var handle = IntPtr.Zero;

            // Without the synchronization service no engine is loaded and IntPtr.Zero is returned.
            if (this.FSynchronizationService != null)
            {
                // CheckAccess false means the caller is off the service's thread, so LoadEngine is
                // marshalled through Invoke and its boxed IntPtr result is unboxed. Otherwise
                // LoadEngine is called directly.
                if (!this.FSynchronizationService.Value.CheckAccess())
                {
                    // The delegate type mirrors LoadEngine's signature so Invoke can pass the four
                    // arguments through as its params array.
                    Func< TBaseCommon.ProductModule, EngineEventHandler , EngineEventHandler , EngineEventHandler , IntPtr> loT =
                        this.LoadEngine;

                    handle = (IntPtr)this.FSynchronizationService.Value.Invoke(loT, aModule, aOnProgress, aOnComplete, aOnLostCommunication);
                }
                else
                {
                    handle = this.LoadEngine(aModule, aOnProgress, aOnComplete, aOnLostCommunication);
                }
            }

            return handle;
        }
    }
}
