/*
 * Gives each module service a ConcurrentProcessor that tracks keys in processing, so conflicting
 * requests can be refused. The public Add, Remove, Hit and NoHit methods wrap their keys into a
 * list of key lists and all go through the one Concurrent method, each with its own
 * ConcurrentAction. They turn the processor's result into a bool by comparing it with noHit. The
 * subclass supplies its rules in AddConcurrentRules, which the constructor calls once the
 * processor exists.
 */
using System.Collections.Generic;
using System.Waf.Applications;
using Quest.Tuning.Common.Business.Concurrent;

namespace Quest.Tuning.Common.Applications.Services
{
    public abstract class BaseModuleService : DataModel, IConcurrentProvider
    {
        /// <summary>
        /// Common concurrent error message. It need to customize all module differently. But UI at this moment
        ///    will not show this message.
        /// </summary>
        public static string C_FailedToProcessRequest = rcString.Concurrent_FailedToProcessRequest;

        protected readonly ConcurrentProcessor FConcurrentProcessor;
        protected abstract void AddConcurrentRules();
        public abstract bool IsActionAllowed(object aActionWantToPerform, string aKeys);

        /// <summary>
        /// AddConcurrentRules is a virtual call from the base constructor, so it runs before the
        /// subclass constructor body; fields the subclass sets there are not yet assigned when the
        /// rules are added.
        /// </summary>
        public BaseModuleService()
        {
            // for now only accept status which confirm by service itself. in here, not support
            //   send it own status validator
            FConcurrentProcessor = new ConcurrentProcessor(ConcurrentStatusShouldCompleted);

            // must put this call after FConcurrentProcess defined. Otherwise AddConcurrentRules can not add any rule,
            //  because rule is added into  FConcurrentProcessor  
            AddConcurrentRules();
        }

        /// <summary>
        /// The base validator handed to the processor treats every status as completed.
        /// </summary>
        protected virtual bool ConcurrentStatusShouldCompleted(object aStatus)
        {
            return true;
        }

        protected ConcurrentSearchingRtn Concurrent(string aKey, object aProcessing, ConcurrentAction aConAction)
        {
            return Concurrent(new List<string> {aKey}, aProcessing, aConAction);
        }

        protected ConcurrentSearchingRtn Concurrent(List<string> aKeys, object aProcessing, ConcurrentAction aConAction)
        {
            List<List<string>> keyList = new List<List<string>>();
            keyList.Add(aKeys);
            return Concurrent(keyList, aProcessing, aConAction);
        }

        protected ConcurrentSearchingRtn Concurrent(List<List<string>> aKeyList, object aProcessing, ConcurrentAction aConAction)
        {
            ConcurrentSearchingRtn conRtn = ConcurrentSearchingRtn.noHit;
            List<TConcurrentSearchingObj> concurrentSearchList;

            // Every action except stopAfterHitAndPreserveHitOneKeys takes the default branch,
            // which sends one search per key group and overwrites conRtn each time, so the result
            // is that of the last group; the public methods here always pass a single group.
            switch (aConAction)
            {
                default:

                    foreach (List<string> keys in aKeyList)
                    {
                        concurrentSearchList = new List<TConcurrentSearchingObj>();
                        concurrentSearchList.Add(new TConcurrentSearchingObj(new TConcurrentObj(keys, aProcessing, null), aConAction));

                        // The list goes by ref, so the processor may hand back a different list;
                        // the default branch does not read it.
                        conRtn = FConcurrentProcessor.ConcurrentManipulation(ref concurrentSearchList);
                    }
                    break;

                case ConcurrentAction.stopAfterHitAndPreserveHitOneKeys:
                    foreach (List<string> keys in aKeyList)
                    {
                        // Repeats the search for the same keys as long as the processor returns a
                        // non-empty list whose first entry reports hitSelfPartial or
                        // hitAllPartial; any other outcome ends the loop for that group.
                        do
                        {
                            concurrentSearchList = new List<TConcurrentSearchingObj>();
                            concurrentSearchList.Add(new TConcurrentSearchingObj(new TConcurrentObj(keys, aProcessing, null), aConAction));
                            conRtn = FConcurrentProcessor.ConcurrentManipulation(ref concurrentSearchList);

                            // keep looping, only when it has split keys and hit keys is not first of key list returned
                        } while (concurrentSearchList.Count > 0 &&
                                 (concurrentSearchList[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.hitSelfPartial ||
                                  concurrentSearchList[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.hitAllPartial));
                    }
                    break;
            }

            return conRtn;
        }

        public bool ConcurrentAdd(string aKey, object aProcess)
        {
            return ConcurrentAdd(new List<string> {aKey}, aProcess);
        }

        public bool ConcurrentAdd(List<string> aKeys, object aProcess)
        {
            // True only when the processor reports noHit for addKeyAfterNoHitAnyKeys.
            return Concurrent(aKeys, aProcess, ConcurrentAction.addKeyAfterNoHitAnyKeys) == ConcurrentSearchingRtn.noHit;
        }

        public void ConcurrentRemove(string aKey, object aProcess)
        {
            ConcurrentRemove(new List<string> {aKey}, aProcess);
        }

        public void ConcurrentRemove(List<string> aKeys, object aProcess)
        {
            // The processor's result is discarded, so a remove reports neither success nor
            // failure.
            Concurrent(aKeys, aProcess, ConcurrentAction.removeKeyAfterNoHitAnyKeys);
        }

        public bool ConcurrentHit(string aKey, object aProcess)
        {
            return ConcurrentHit(new List<string> {aKey}, aProcess);
        }

        public bool ConcurrentHit(List<string> aKeys, object aProcess)
        {
            return !ConcurrentNoHit(aKeys, aProcess);
        }

        public bool ConcurrentNoHit(string aKey, object aProcess)
        {
            return ConcurrentNoHit(new List<string> {aKey}, aProcess);
        }

        public bool ConcurrentNoHit(List<string> aKeys, object aProcess)
        {
            // ConcurrentHit is the plain negation of this, so any result other than noHit counts
            // as a hit.
            return Concurrent(aKeys, aProcess, ConcurrentAction.stopAfterHitAndPreserveAllKeys) == ConcurrentSearchingRtn.noHit;
        }
    }
}
