using System;
using Torritix.Tuning.Common.Business.Utility;
using TuningEngine;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// Starts the tuning engine for a module over the copy-data channel.
    /// </summary>
    public abstract class TBaseQSOI
    {
        protected TBaseQSOI()
        {
        }

        protected abstract void ApplicationDoEvent();

        protected abstract TCopyData CreateCopyData();

        /// <summary>
        /// Brings the load onto the right thread and calls LoadEngine there
        /// </summary>
        protected abstract IntPtr LoadEngineSynchronization(TBaseCommon.ProductModule aModule, EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication);

        /// <summary>
        /// Starts the engine for the module over a new copy-data channel and answers its handle;
        /// the UI handles what waits for it after each progress report.
        /// </summary>
        protected IntPtr LoadEngine(TBaseCommon.ProductModule aModule, EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication)
        {
            TCopyData lCopyData = CreateCopyData();
            return EngineHost.Start(aModule.ToString(), lCopyData.WindowHandle,
                (e, m) => { aOnProgress(e, m); ApplicationDoEvent(); },
                (e, m) => aOnComplete(e, m),
                (e, m) => aOnLostCommunication(e, m));
        }

        /// <summary>
        /// Starts the engine for the module and answers its handle
        /// </summary>
        public IntPtr StartEngine(TBaseCommon.ProductModule aModule, EngineEventHandler aOnProgress, EngineEventHandler aOnComplete, EngineEventHandler aOnLostCommunication)
        {
            return LoadEngineSynchronization(aModule, aOnProgress, aOnComplete, aOnLostCommunication);
        }
    }
}
