using System.Collections.Generic;

namespace Torritix.Tuning.Common.Business.Concurrent
{
    /// <summary>
    /// Keys in processing, the process that holds them and, where it has one, its status
    /// </summary>
    public class TConcurrentObj
    {
        public TConcurrentObj(List<string> aKeys, object aProcess, object aStatus)
        {
            Keys = aKeys;
            Process = aProcess;
            Status = aStatus;
        }

        public List<string> Keys { get; private set; }

        public object Process { get; private set; }

        public object Status { get; private set; }
    }

    /// <summary>
    /// A request to the concurrent processor, with the answer it got
    /// </summary>
    public class TConcurrentSearchingObj
    {
        public TConcurrentSearchingObj(TConcurrentObj aConcurrentObj, ConcurrentAction aAction)
        {
            ConcurrentObj = aConcurrentObj;
            Action = aAction;
        }

        public TConcurrentObj ConcurrentObj { get; private set; }

        public ConcurrentAction Action { get; private set; }

        public ConcurrentSearchingRtn HitConcurrentRuleRtn { get; set; }
    }
}
