using System;

namespace Torritix.Tuning.Common.Business.Utility
{
    /// <summary>
    /// The caller's window control through which the engine passes data
    /// </summary>
    public interface ICopyDataControl
    {
        /// <summary>
        /// Gets the handle of the window the engine sends its data to
        /// </summary>
        IntPtr Handle { get; }
    }

    /// <summary>
    /// The copy-data channel between the client and the engine, made over the caller's control
    /// </summary>
    public class TCopyData
    {
        private readonly ICopyDataControl FControl;

        public TCopyData(ICopyDataControl aControl)
        {
            FControl = aControl;
        }

        /// <summary>
        /// Gets the handle of the window the engine talks to
        /// </summary>
        public IntPtr WindowHandle
        {
            get { return FControl.Handle; }
        }
    }
}
