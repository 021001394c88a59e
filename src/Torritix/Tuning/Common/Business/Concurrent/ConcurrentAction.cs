namespace Torritix.Tuning.Common.Business.Concurrent
{
    /// <summary>
    /// What a request does with its keys
    /// </summary>
    public enum ConcurrentAction
    {
        /// <summary>Hold the keys for the process</summary>
        Add,
        /// <summary>Release the keys the process holds</summary>
        Remove,
        /// <summary>Tell whether any of the keys is held</summary>
        Hit,
        /// <summary>Release the keys, whoever holds them</summary>
        Cancel
    }

    /// <summary>
    /// The answer to a request
    /// </summary>
    public enum ConcurrentSearchingRtn
    {
        /// <summary>Done: none of the keys was in the way</summary>
        Succeed,
        /// <summary>Another process holds a key</summary>
        Hit_Mismatch,
        /// <summary>A key is held, by the same process</summary>
        Hit_Unknown
    }
}
