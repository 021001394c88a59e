namespace Torritix.Tuning.Common.Applications.Services
{
    using System;
    using Torritix.Tuning.Common.Business.DebugLog;
    /// <summary>
    /// define log message processing interface;and deal with the exception
    /// </summary>
    public interface IWpfLogMessageService
    {
        /// <summary>
        /// set if write the log to file
        /// </summary>
        bool WriteToLogFile { get; set; }

        /// <summary>
        /// the method to deal with exception
        /// </summary>
        /// <param name="aEx">Exception</param>
        void HandleException(Exception aEx);

        /// <summary>
        /// the method to deal with exception
        /// </summary>
        /// <param name="aExceptionMsg">message of exception</param>
        /// <param name="aExceptionCallStack">stack of exception</param>
        void HandleException(string aExceptionMsg, string aExceptionCallStack);

        /// <summary>
        /// the method to deal with exception
        /// </summary>
        /// <param name="aCategory">Category of exception</param>
        /// <param name="aEx">Exception</param>
        void HandleException(LogCategory aCategory, Exception aEx);
    }
}
