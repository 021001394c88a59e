/*
 * Keeps a table that maps each key to the entry holding it, and answers batches of add, remove,
 * hit and cancel requests against that table under one lock. Each batch first drops entries whose
 * status the constructor's predicate calls completed. It then runs the requests in list order, so
 * a later request sees what an earlier one in the same batch held or released.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torritix.Tuning.Common.Business.Concurrent
{
    /// <summary>
    /// Keeps which keys are in processing and which process holds each.
    /// </summary>
    public class ConcurrentProcessor
    {
        /// <summary>
        /// Called only for entries with a non-null status; entries it calls completed are released
        /// at the start of the next batch.
        /// </summary>
        private readonly Func<object, bool> FStatusCompleted;
        /// <summary>
        /// All keys of one successful add point to the same entry object.
        /// </summary>
        private readonly Dictionary<string, TConcurrentObj> FHeldKeys = new Dictionary<string, TConcurrentObj>();

        /// <param name="aStatusCompleted">Tells whether the status of an entry that carries one is completed</param>
        public ConcurrentProcessor(Func<object, bool> aStatusCompleted)
        {
            FStatusCompleted = aStatusCompleted;
        }

        /// <summary>
        /// Runs each request, sets its answer, and hands back through the list what is still to do;
        /// answers Succeed, or the last answer that was not.
        /// </summary>
        public ConcurrentSearchingRtn ConcurrentManipulation(ref List<TConcurrentSearchingObj> aConcurrents)
        {
            ConcurrentSearchingRtn lResult = ConcurrentSearchingRtn.Succeed;
            lock (FHeldKeys)
            {
                ReleaseCompleted();
                foreach (TConcurrentSearchingObj lRequest in aConcurrents)
                {
                    TConcurrentObj lObj = lRequest.ConcurrentObj;
                    switch (lRequest.Action)
                    {
                        case ConcurrentAction.Add:
                            // Add holds its keys only when none of them is held at all, even by
                            // the same process; a single held key fails the whole request, and
                            // nothing is taken.
                            lRequest.HitConcurrentRuleRtn = Search(lObj);
                            if (lRequest.HitConcurrentRuleRtn == ConcurrentSearchingRtn.Succeed)
                                foreach (string lKey in lObj.Keys)
                                    FHeldKeys[lKey] = lObj;
                            break;
                        case ConcurrentAction.Remove:
                            // Releases only the keys held by an equal process; keys that another
                            // process holds stay held.
                            foreach (string lKey in lObj.Keys.Where(k => FHeldKeys.ContainsKey(k) && Equals(FHeldKeys[k].Process, lObj.Process)).ToList())
                                FHeldKeys.Remove(lKey);
                            lRequest.HitConcurrentRuleRtn = ConcurrentSearchingRtn.Succeed;
                            break;
                        case ConcurrentAction.Hit:
                            lRequest.HitConcurrentRuleRtn = Search(lObj);
                            break;
                        case ConcurrentAction.Cancel:
                            // Cancel releases every listed key, whatever process holds it.
                            foreach (string lKey in lObj.Keys)
                                FHeldKeys.Remove(lKey);
                            lRequest.HitConcurrentRuleRtn = ConcurrentSearchingRtn.Succeed;
                            break;
                    }
                    // Answers Succeed, Hit_Mismatch, Hit_Unknown in that order make the batch
                    // return Hit_Unknown, the last failure rather than the worst.
                    if (lRequest.HitConcurrentRuleRtn != ConcurrentSearchingRtn.Succeed)
                        lResult = lRequest.HitConcurrentRuleRtn;
                }
                // Every request is answered in one pass: nothing is left to do.
                aConcurrents = new List<TConcurrentSearchingObj>();
            }
            return lResult;
        }

        private ConcurrentSearchingRtn Search(TConcurrentObj aObj)
        {
            // Yields one holder per held key: keys {a, b} with a held by P1 and b held by P2 give
            // [P1, P2].
            List<object> lHolders = aObj.Keys.Where(FHeldKeys.ContainsKey).Select(k => FHeldKeys[k].Process).ToList();
            if (lHolders.Count == 0)
                return ConcurrentSearchingRtn.Succeed;
            // Continuing that case, asker P1 gets Hit_Mismatch because P2 differs; had P1 held
            // both keys, the answer would be Hit_Unknown.
            return lHolders.Any(p => !Equals(p, aObj.Process)) ? ConcurrentSearchingRtn.Hit_Mismatch : ConcurrentSearchingRtn.Hit_Unknown;
        }

        private void ReleaseCompleted()
        {
            // ToList copies the keys first, because removing from a Dictionary while enumerating
            // it throws.
            foreach (string lKey in FHeldKeys.Where(h => h.Value.Status != null && FStatusCompleted(h.Value.Status)).Select(h => h.Key).ToList())
                FHeldKeys.Remove(lKey);
        }
    }
}
