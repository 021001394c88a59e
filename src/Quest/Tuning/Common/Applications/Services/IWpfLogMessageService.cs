/*
 * Declares a WriteToLogFile switch and handlers for an exception given as an object, as message
 * text with call stack, or with a DebugLog.LogCategory.
 */
using System;
using Quest.Tuning.Common.Business;

namespace Quest.Tuning.Common.Applications.Services
{
    public interface IWpfLogMessageService
    {
        bool WriteToLogFile { get; set; }
        void HandleException(Exception aEx);
        void HandleException(string aExceptionMsg, string aExceptionCallStack);
        void HandleException(DebugLog.LogCategory aCategory, Exception aEx);
    }
}
