/*
 * Supplies TSQLTuningBaseCOMWrapper with its TBaseQSOI from a lazily imported, shared TWpfQSOI
 * export. CreateQSOI triggers creation on first use. Shutdown releases the import and clears the
 * field, so CreateQSOI must not be called after it.
 */
namespace Quest.Tuning.Common.Applications
{
    using System;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;

    using Quest.Tuning.Common.Business;

    [Export]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class TWpfSQLTuningBaseCOMWrapper : TSQLTuningBaseCOMWrapper
    {
        #region Fields

        private readonly CompositionContainer FContainer;

        /// <summary>
        /// MEF fills this field import after construction, not the constructor.
        /// </summary>
        [Import(typeof(TWpfQSOI))]
        private Lazy<TWpfQSOI> FWpfQSOI;

        #endregion

        #region Constructors

        [ImportingConstructor]
        public TWpfSQLTuningBaseCOMWrapper(CompositionContainer aContainer)
        {
            this.FContainer = aContainer;
            
        }

        public void Shutdown()
        {
            this.FContainer.ReleaseExport<TWpfQSOI>(this.FWpfQSOI);
            this.FWpfQSOI = null;
        }

        #endregion

        protected override TBaseQSOI CreateQSOI()
        {
            return this.FWpfQSOI.Value;
        }
    }
}
