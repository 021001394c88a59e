/*
 * Tracks concurrency keys for a module service by wrapping each add, remove, cancel and hit
 * request as a TConcurrentSearchingObj and passing it to the one ConcurrentProcessor built in the
 * constructor. The public ConcurrentAdd, ConcurrentRemove, ConcurrentHit and ConcurrentNoHit
 * overloads turn their keys into a list of key lists and route them through the protected
 * Concurrent method, which picks its loop by action. Add and Remove then record the action in
 * CurrentConcurrentAction, which raises a property change. Derived classes register their rules by
 * overriding AddConcurrentRules and may override ConcurrentStatusShouldCompleted, which is handed
 * to the processor.
 */
using System;
using System.Collections.Generic;
using Torritix.Tuning.Common.Business.Concurrent;
using Torritix.Tuning.Common.Business.StatusBar;
using Torritix.Tuning.Common.Applications.Interfaces;

namespace Torritix.Tuning.Common.Applications.Services
{
    public abstract class BaseModuleService : System.Waf.Applications.DataModel, IConcurrentProvider, IModuleService
    {
        public static String C_FailedToProcessRequest = rcString.Concurrent_FailedToProcessRequest;
        #region Consts
        /// <summary>
        /// Must equal the StatusBarNotificationService property name, because the setter raises its
        /// change notification by this string.
        /// </summary>
        private const String C_Prop_StatusBarNotificationService = "StatusBarNotificationService";
        #endregion Consts

        #region Variables
        protected readonly ConcurrentProcessor FConcurrentProcessor;
        private ConcurrentAction FCurrentConcurrentAction;
        private IStatusBarNotificationService FStatusBarNotificationService;
        #endregion Variables

        #region Abstracts
        protected abstract void AddConcurrentRules();
        #endregion Abstracts

        #region Properties
        /// <summary>
        /// Raises a change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public ConcurrentAction CurrentConcurrentAction
        {
            get { return FCurrentConcurrentAction; }
            set
            {
                FCurrentConcurrentAction = value;
                this.RaisePropertyChanged(() => CurrentConcurrentAction);
            }
        }

        public IStatusBarNotificationService StatusBarNotificationService
        {
            get { return FStatusBarNotificationService; }
            protected set
            {
                // Notification fires only when a different reference is assigned.
                if (FStatusBarNotificationService != value)
                {
                    FStatusBarNotificationService = value;
                    RaisePropertyChanged(C_Prop_StatusBarNotificationService);
                }
            }
        }

        /// <summary>
        /// Returns the service itself, so anyone asking for the provider gets this same instance
        /// and its processor.
        /// </summary>
        public IConcurrentProvider ConcurrentProvider
        {
            get { return this; }
        }
        #endregion Properties

        #region Constructors
        public BaseModuleService()
        {
            // The processor exists before AddConcurrentRules runs, so overrides can register rules
            // on it; since this is the base constructor, those overrides run before any derived
            // constructor body and cannot rely on fields that body assigns.
            FConcurrentProcessor = new ConcurrentProcessor(this.ConcurrentStatusShouldCompleted);
            AddConcurrentRules();
        }
        #endregion Constructors

        #region Virtuals
        /// <summary>
        /// Passed to the processor in the constructor; the default answers true for any status.
        /// </summary>
        protected virtual Boolean ConcurrentStatusShouldCompleted(Object aStatus) { return true; }
        #endregion Virtuals

        #region Business - Concurrent
        protected ConcurrentSearchingRtn Concurrent(String aKey, Object aProcessing, ConcurrentAction aConAction)
        {
            return Concurrent(new List<String> { aKey }, aProcessing, aConAction);
        }

        protected ConcurrentSearchingRtn Concurrent(List<String> aKeys, Object aProcessing, ConcurrentAction aConAction)
        {
            List<List<String>> lkeys = new List<List<String>>();
            lkeys.Add(aKeys);
            return Concurrent(lkeys, aProcessing, aConAction);
        }

        /// <summary>
        /// Each key group is sent as a freshly built one-item list, because ConcurrentManipulation
        /// takes the list by ref and may change it.
        /// </summary>
        protected ConcurrentSearchingRtn Concurrent(List<List<String>> aKeyList, Object aProcessing, ConcurrentAction aConAction)
        {
            ConcurrentSearchingRtn result = ConcurrentSearchingRtn.Succeed;
            List<TConcurrentSearchingObj> lconcurrents;

            switch (aConAction)
            {
                case ConcurrentAction.Cancel:
                    // Cancel resends each group until the returned list is empty or its first
                    // entry's HitConcurrentRuleRtn is neither Hit_Mismatch nor Hit_Unknown; result
                    // is just the last call's return, so earlier groups' outcomes are overwritten.
                    foreach (List<String> aKeys in aKeyList)
                    {
                        do
                        {
                            lconcurrents = new List<TConcurrentSearchingObj>(0);
                            lconcurrents.Add(new TConcurrentSearchingObj(new TConcurrentObj(aKeys, aProcessing, null), aConAction));
                            result = FConcurrentProcessor.ConcurrentManipulation(ref lconcurrents);
                        } while ((lconcurrents.Count > 0) &&
                                 ((lconcurrents[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.Hit_Mismatch) ||
                                  (lconcurrents[0].HitConcurrentRuleRtn == ConcurrentSearchingRtn.Hit_Unknown)));
                    }
                    break;
                default:
                    // Other actions send each group once and keep the last non-Succeed return:
                    // group results Succeed, Hit_Mismatch, Succeed give Hit_Mismatch. All Succeed,
                    // or an empty aKeyList, gives Succeed.
                    foreach (List<String> aKeys in aKeyList)
                    {
                        lconcurrents = new List<TConcurrentSearchingObj>(0);
                        lconcurrents.Add(new TConcurrentSearchingObj(new TConcurrentObj(aKeys, aProcessing, null), aConAction));
                        ConcurrentSearchingRtn lrtn = FConcurrentProcessor.ConcurrentManipulation(ref lconcurrents);
                        if (lrtn != ConcurrentSearchingRtn.Succeed)
                            result = lrtn;
                    }
                    break;
            }

            return result;
        }

        #region IConcurrentProvider implementation
        public Boolean ConcurrentAdd(String aKey, Object aProcess)
        {
            return ConcurrentAdd(new List<String> { aKey }, aProcess);
        }

        public Boolean ConcurrentAdd(List<String> aKeys, Object aProcess)
        {
            // CurrentConcurrentAction becomes Add whether or not the call succeeded; only the
            // return value reports success.
            Boolean l_bResult = Concurrent(aKeys, aProcess, ConcurrentAction.Add) == ConcurrentSearchingRtn.Succeed;
            CurrentConcurrentAction = ConcurrentAction.Add;
            return l_bResult;
        }

        public Boolean ConcurrentAdd(List<List<String>> aKeys, Object aProcess)
        {
            Boolean l_bResult = Concurrent(aKeys, aProcess, ConcurrentAction.Add) == ConcurrentSearchingRtn.Succeed;
            CurrentConcurrentAction = ConcurrentAction.Add;
            return l_bResult;
        }

        public void ConcurrentRemove(String aKey, Object aProcess)
        {
            ConcurrentRemove(new List<String> { aKey }, aProcess);
        }

        public void ConcurrentRemove(List<String> aKeys, Object aProcess)
        {
            Concurrent(aKeys, aProcess, ConcurrentAction.Remove);
            // The processor's return is discarded; only CurrentConcurrentAction records that a
            // remove happened.
            CurrentConcurrentAction = ConcurrentAction.Remove;
        }

        public void ConcurrentRemove(List<List<String>> aKeys, Object aProcess)
        {
            Concurrent(aKeys, aProcess, ConcurrentAction.Remove);
            CurrentConcurrentAction = ConcurrentAction.Remove;
        }

        public Boolean ConcurrentHit(String aKey, Object aProcess)
        {
            return ConcurrentHit(new List<String> { aKey }, aProcess);
        }

        public Boolean ConcurrentHit(List<String> aKeys, Object aProcess)
        {
            // True exactly when ConcurrentNoHit is false.
            Boolean l_bResult = !ConcurrentNoHit(aKeys, aProcess);
            return l_bResult;
        }

        public Boolean ConcurrentNoHit(String aKey, Object aProcess)
        {
            return ConcurrentNoHit(new List<String> { aKey }, aProcess);
        }

        public Boolean ConcurrentNoHit(List<String> aKeys, Object aProcess)
        {
            // Only a Succeed return from a Hit request counts as no hit; every other return counts
            // as a hit. Unlike add and remove, this leaves CurrentConcurrentAction unchanged.
            return Concurrent(aKeys, aProcess, ConcurrentAction.Hit) == ConcurrentSearchingRtn.Succeed;
        }
        #endregion IConcurrentProvider implementation
        #endregion Busineess - Concurrent
    }
}
