namespace Torritix.Tuning.Common.Applications.Services
{
    using System;

    /// <summary>
    /// SynchronizationService interface
    /// </summary>
    public interface ISynchronizationService
    {
        /// <summary>
        /// Checks the access.
        /// </summary>
        /// <returns>if true will execute Invoke</returns>
        bool CheckAccess();

        /// <summary>
        /// Does the Events.
        /// </summary>
        void DoEvents();

        /// <summary>
        /// The application shutdown.
        /// </summary>
        void ApplicationShutdown();

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        void BeginInvoke(Delegate method);

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        /// <param name="args">the arguments.</param>
        void BeginInvoke(Delegate method, params object[] args);

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        /// <param name="arg">the arguments.</param>
        void BeginInvoke(Delegate method, object arg);

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        /// <returns>The result of the execute method.</returns>
        object Invoke(Delegate method);

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        /// <param name="args">the arguments.</param>
        /// <returns>The result of the execute method.</returns>
        object Invoke(Delegate method, params object[] args);

        /// <summary>
        /// Does the specified Method.
        /// </summary>
        /// <param name="method">The delegate method.</param>
        /// <param name="arg">the arguments.</param>
        /// <returns>The result of the execute method.</returns>
        object Invoke(Delegate method, object arg);
    }
}
