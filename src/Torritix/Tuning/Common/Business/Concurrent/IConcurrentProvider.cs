/*
 * Declares the calls through which a caller holds, releases and tests keys for a process, each
 * taking a single key or a list of keys.
 */
using System.Collections.Generic;

namespace Torritix.Tuning.Common.Business.Concurrent
{
    /// <summary>
    /// Refuses a request whose keys are already in processing
    /// </summary>
    public interface IConcurrentProvider
    {
        bool ConcurrentAdd(string aKey, object aProcess);

        bool ConcurrentAdd(List<string> aKeys, object aProcess);

        /// <summary>
        /// Only the add and remove calls also accept a list of lists of keys.
        /// </summary>
        bool ConcurrentAdd(List<List<string>> aKeys, object aProcess);

        void ConcurrentRemove(string aKey, object aProcess);

        void ConcurrentRemove(List<string> aKeys, object aProcess);

        void ConcurrentRemove(List<List<string>> aKeys, object aProcess);

        bool ConcurrentHit(string aKey, object aProcess);

        bool ConcurrentHit(List<string> aKeys, object aProcess);

        bool ConcurrentNoHit(string aKey, object aProcess);

        bool ConcurrentNoHit(List<string> aKeys, object aProcess);
    }
}
