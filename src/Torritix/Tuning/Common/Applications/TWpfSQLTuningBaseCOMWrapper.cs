    /*
     * Provides a WPF COM wrapper whose CreateQSOI returns the container's TWpfQSOI, imported
     * lazily as a field.
     */
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using Torritix.Tuning.Common.Business;

    namespace Torritix.Tuning.Common.Applications
    {
        [Export]
        [PartCreationPolicy(CreationPolicy.NonShared)]
        public class TWpfSQLTuningBaseCOMWrapper : TSQLTuningBaseCOMWrapper
        {
            private readonly CompositionContainer FContainer;

            /// <summary>
            /// MEF sets this field import after the constructor returns, so it is null inside the
            /// constructor; because TWpfQSOI is Shared, every wrapper gets the same instance.
            /// </summary>
            [Import(typeof(TWpfQSOI))]
            private Lazy<TWpfQSOI> FWpfQSOI;

            [ImportingConstructor]
            public TWpfSQLTuningBaseCOMWrapper(CompositionContainer aContainer)
            {
                FContainer = aContainer;
            }

            public void Shutdown()
            {
                FContainer.ReleaseExport(FWpfQSOI);
                FWpfQSOI = null;
            }

            #region Virtuals
            protected override TBaseQSOI CreateQSOI()
            {
                return FWpfQSOI.Value;
            }
            #endregion Virtuals
        }
    }
