using System;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// The way in of a COM caller: starts the engine for a module through the QSOI, got once.
    /// </summary>
    public abstract class TSQLTuningBaseCOMWrapper
    {
        private TBaseQSOI FQSOI;

        protected abstract TBaseQSOI CreateQSOI();

        /// <summary>
        /// Starts the engine for the module and answers its handle
        /// </summary>
        public IntPtr LoadEngine(TBaseCommon.ProductModule aModule, EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication)
        {
            if (FQSOI == null)
                FQSOI = CreateQSOI();
            return FQSOI.StartEngine(aModule, aOnProgress, aOnComplete, aOnLostCommunication);
        }
    }
}
