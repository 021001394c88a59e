/*
 * Stand-in for the tuning engine, a host program this machine lacks. Start starts an engine for a
 * module and talks back over the caller's copy-data window: it answers a handle of its own and
 * reports progress and completion, or, with no window to talk to, lost communication.
 */
using System;
using System.Threading;

namespace TuningEngine
{
    public static class EngineHost
    {
        private static int FLastHandle;

        public static IntPtr Start(string aModule, IntPtr aCopyDataWindow,
            Action<IntPtr, string> aOnProgress, Action<IntPtr, string> aOnComplete, Action<IntPtr, string> aOnLostCommunication)
        {
            if (aCopyDataWindow == IntPtr.Zero)
            {
                aOnLostCommunication(IntPtr.Zero, "No copy-data window for the " + aModule + " engine.");
                return IntPtr.Zero;
            }

            IntPtr lHandle = new IntPtr(Interlocked.Increment(ref FLastHandle));
            aOnProgress(lHandle, "Loading the " + aModule + " engine.");
            aOnProgress(lHandle, "The " + aModule + " engine is connected to window " + aCopyDataWindow + ".");
            aOnComplete(lHandle, "The " + aModule + " engine is ready.");
            return lHandle;
        }
    }
}
