/*
 * Tests the engine wiring of the library with caller parts that append each call to one shared
 * log. The tests compare Log with the exact order in which the library should call Sync,
 * ErrHandler, Window and the handlers. The first test loads engines through the COM wrapper, the
 * second sends engine XML through a controller's dispatcher, and the third routes requests and
 * broadcasts among controllers registered by location. Each test starts from NewContainer, because
 * the log and the part counters are static.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Torritix.Tuning.Common.Applications;
using Torritix.Tuning.Common.Applications.Controllers;
using Torritix.Tuning.Common.Applications.Services;
using Torritix.Tuning.Common.Business;
using Torritix.Tuning.Common.Business.Utility;
using Xunit;

namespace Torritix.Tests
{
    public class EngineTests
    {
        // What the caller's parts and handlers hear, in order
        internal static readonly List<string> Log = new List<string>();

        /// <summary>
        /// NonShared, so every import makes a new instance and Made counts them; the first test
        /// expects one for two wrappers.
        /// </summary>
        [Export(typeof(ISynchronizationService))]
        [PartCreationPolicy(CreationPolicy.NonShared)]
        public class Sync : ISynchronizationService
        {
            /// <summary>
            /// What CheckAccess answers: false makes the load go through Invoke, and true lets it
            /// run directly.
            /// </summary>
            public static bool Access;
            public static int Made;
            public Sync() { Made++; }
            public bool CheckAccess() { Log.Add("CheckAccess"); return Access; }
            public void DoEvents() { Log.Add("DoEvents"); }
            public void ApplicationShutdown() { }
            public void BeginInvoke(Delegate aMethod) { BeginInvoke(aMethod, new object[0]); }
            public void BeginInvoke(Delegate aMethod, object aArg) { BeginInvoke(aMethod, new[] { aArg }); }
            /// <summary>
            /// Runs the delegate at once on the calling thread, so whatever it logs follows the
            /// BeginInvoke entry in order.
            /// </summary>
            public void BeginInvoke(Delegate aMethod, params object[] aArgs) { Log.Add("BeginInvoke"); aMethod.DynamicInvoke(aArgs); }
            public object Invoke(Delegate aMethod) { return Invoke(aMethod, new object[0]); }
            public object Invoke(Delegate aMethod, object aArg) { return Invoke(aMethod, new[] { aArg }); }
            public object Invoke(Delegate aMethod, params object[] aArgs) { Log.Add("Invoke"); return aMethod.DynamicInvoke(aArgs); }
        }

        [Export(typeof(IWpfErrHandlerService))]
        public class ErrHandler : IWpfErrHandlerService
        {
            /// <summary>
            /// Only XML starting with "&lt;exception" is reported as an exception.
            /// </summary>
            public bool HandleExceptionXML(string aXML) { Log.Add("exception? " + aXML); return aXML.StartsWith("<exception"); }
            public bool HandleErrorXML(string aXML, TProcessUpdateActivePage aUpdate) { Log.Add("error " + aXML); return true; }
            /// <summary>
            /// Throws, so any call here fails the test.
            /// </summary>
            public bool HandleErrorAndExceptionXML(string aXML, TProcessUpdateActivePage aUpdate) { throw new NotSupportedException(); }
            public void SetErrorMessage(string aClass, string aMethod, string aModule, string aMessage, bool aHandle) { }
            public void SetExceptionMessage(string aClass, string aMethod, string aModule, string aMessage, bool aHandle, string aCallStack) { }
            public void HandleError() { }
        }

        [Export(typeof(ICopyDataControl))]
        public class Window : ICopyDataControl
        {
            /// <summary>
            /// Static so a test can change the handle: 42 shows up in the progress message, and
            /// IntPtr.Zero makes the load report a lost engine.
            /// </summary>
            public static IntPtr Current = new IntPtr(42);
            public IntPtr Handle { get { return Current; } }
        }

        private class Controller : EngineController
        {
            /// <summary>
            /// Kept to tag each log line and answer with the controller's location.
            /// </summary>
            private readonly TMessageLocation FLocation;

            public Controller(CompositionContainer aContainer, TMessageLocation aLocation) : base(aContainer, aLocation, 1)
            {
                FLocation = aLocation;
            }

            /// <summary>
            /// Logs when the base makes the dispatcher. The dispatch test finds the log empty after
            /// construction, so this happens on first use.
            /// </summary>
            protected override Dispatcher CreateDispatcher()
            {
                Log.Add("CreateDispatcher");
                return base.CreateDispatcher();
            }

            public override void ProcessUpdateActiveTab(string aXML) { Log.Add("update " + FLocation + " " + aXML); }
            public override object ProcessControllerRequest(object aCommand, object aMessage) { return FLocation + " " + aCommand + " " + aMessage; }
            public override object ProcessUIRequest_DispatcherLinkup(object aCommand, object aMessage) { return "UI " + FLocation + " " + aCommand; }
            public override object ProcessBroadcastRequest(object aCommand, object aMessage) { Log.Add("broadcast " + FLocation + " " + aCommand); return null; }
        }

        /// <summary>
        /// Resets the static log, counter and handle before building a container with the three
        /// caller parts.
        /// </summary>
        private static CompositionContainer NewContainer()
        {
            Log.Clear();
            Sync.Made = 0;
            Window.Current = new IntPtr(42);
            return Composition.Create(typeof(Sync), typeof(ErrHandler), typeof(Window));
        }

        /// <summary>
        /// Builds a handler that logs its label, the engine handle and the message.
        /// </summary>
        private static EngineEventHandler Hear(string aWhat)
        {
            return (e, m) => Log.Add(aWhat + " " + e + " " + m);
        }

        [Fact]
        public void LoadingStartsTheEngineThroughTheSharedQSOIInvokingWhenCheckAccessSaysFalse()
        {
            CompositionContainer lContainer = NewContainer();
            Sync.Access = false;
            // With CheckAccess false, the load goes through Invoke. It reports two progress
            // messages, each followed by DoEvents, and then completion, all with the returned
            // handle.
            IntPtr lEngine = lContainer.GetExportedValue<TWpfSQLTuningBaseCOMWrapper>()
                .LoadEngine(TBaseCommon.ProductModule.SQLRewrite, Hear("progress"), Hear("complete"), Hear("lost"));

            Assert.NotEqual(IntPtr.Zero, lEngine);
            Assert.Equal(new[] { "CheckAccess", "Invoke",
                "progress " + lEngine + " Loading the SQLRewrite engine.", "DoEvents",
                "progress " + lEngine + " The SQLRewrite engine is connected to window 42.", "DoEvents",
                "complete " + lEngine + " The SQLRewrite engine is ready." }, Log);

            // a second wrapper, through the same QSOI (which took the one service), loads directly
            // on the UI thread; each load makes its channel from the caller's control, here with no window
            Log.Clear();
            Sync.Access = true;
            Window.Current = IntPtr.Zero;
            IntPtr lLost = lContainer.GetExportedValue<TWpfSQLTuningBaseCOMWrapper>()
                .LoadEngine(TBaseCommon.ProductModule.PlanControl, Hear("progress"), Hear("complete"), Hear("lost"));

            Assert.Equal(IntPtr.Zero, lLost);
            // No Invoke this time, since CheckAccess is true, and no progress: the lost handler
            // gets handle 0 and the reason.
            Assert.Equal(new[] { "CheckAccess", "lost 0 No copy-data window for the PlanControl engine." }, Log);
            Assert.Equal(1, Sync.Made);
        }

        [Fact]
        public void DispatchBringsEngineXMLOntoTheActiveTabUnlessItIsAnException()
        {
            CompositionContainer lContainer = NewContainer();
            using (Controller lIndexes = new Controller(lContainer, TMessageLocation.OptimizeIndexes))
            {
                Assert.Empty(Log);
                // Exception XML is settled by the exception check alone and returns true. Other
                // XML returns false, goes to HandleErrorXML, and reaches this controller's
                // ProcessUpdateActiveTab through BeginInvoke.
                Assert.True(lIndexes.ReceiveEngineXML("<exception/>"));
                Assert.False(lIndexes.ReceiveEngineXML("<result/>"));
                Assert.Equal(new[] { "CreateDispatcher", "exception? <exception/>",
                    "exception? <result/>", "error <result/>", "BeginInvoke", "update OptimizeIndexes <result/>" }, Log);

                // XML with no update is only checked for an exception; DoEvents reaches the service
                Log.Clear();
                TWpfDispatcher lDispatcher = lContainer.GetExportedValue<TWpfDispatcher>();
                // With a null update, only the exception check runs.
                Assert.False(lDispatcher.DispatchXML("<result/>", null));
                lDispatcher.DoEvents();
                Assert.Equal(new[] { "exception? <result/>", "DoEvents" }, Log);
            }
        }

        [Fact]
        public void RequestsReachTheControllerOfTheirLocationAndBroadcastsEachRegisteredOne()
        {
            CompositionContainer lContainer = NewContainer();
            using (Controller lIndexes = new Controller(lContainer, TMessageLocation.OptimizeIndexes))
            using (Controller lImpact = new Controller(lContainer, TMessageLocation.AnalyzeImpact))
            {
                Controller lRewrite = new Controller(lContainer, TMessageLocation.SQLRewrite);
                // The static SendRequest reaches the controller registered for that location,
                // which answers with location, command and message.
                Assert.Equal("SQLRewrite Ask 1", BaseController.SendRequest(TMessageLocation.SQLRewrite, "Ask", 1));
                Assert.Equal("UI AnalyzeImpact Show", lImpact.SendUIRequest("Show", null));
                // Disposing unregisters the controller: afterwards SendRequest for its location
                // returns null and the broadcast skips it.
                lRewrite.Dispose();

                BaseController.Broadcast("Refresh", null);
                Assert.Null(BaseController.SendRequest(TMessageLocation.SQLRewrite, "Ask", 1));
                // Sorted because the test does not fix the order in which controllers hear a
                // broadcast.
                Log.Sort();
                Assert.Equal(new[] { "broadcast AnalyzeImpact Refresh", "broadcast OptimizeIndexes Refresh" }, Log);
            }
        }
    }
}
