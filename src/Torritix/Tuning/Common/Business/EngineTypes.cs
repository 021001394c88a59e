using System;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// Which module a controller serves; requests are sent to it by this location
    /// </summary>
    public enum TMessageLocation
    {
        OptimizeIndexes,
        AnalyzeImpact,
        SQLRewrite,
        PlanControl
    }

    /// <summary>
    /// The UI-thread helper a controller may be given; a controller given one makes its dispatcher
    /// when it is initialized, else on the first need of it
    /// </summary>
    public class TExecuteInUI
    {
    }

    /// <summary>
    /// Updates the active page with engine XML
    /// </summary>
    public delegate void TProcessUpdateActivePage(string aXML);

    /// <summary>
    /// An engine's progress, completion or lost-communication callback
    /// </summary>
    /// <param name="aEngine">The engine's handle</param>
    /// <param name="aMessage">What the engine reports</param>
    public delegate void EngineEventHandler(IntPtr aEngine, string aMessage);
}
