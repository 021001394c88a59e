namespace Torritix.Tuning.Common.Business.DebugLog
{
    /// <summary>
    /// The part of the client a log line comes from
    /// </summary>
    public enum LogCategory
    {
        FProcess,
        FBrowser
    }
}
