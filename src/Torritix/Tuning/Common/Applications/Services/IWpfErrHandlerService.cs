namespace Torritix.Tuning.Common.Applications.Services
{
    using Torritix.Tuning.Common.Business;
    /// <summary>
    /// the basic error log service
    /// </summary>
    public interface IWpfErrHandlerService
    {
        /// <summary>
        /// Handle the error and exception XML
        /// </summary>
        /// <param name="aXML">XML source</param>
        /// <param name="_ProcessUpdateActivePage">the action of update active page</param>
        /// <returns>success or fail</returns>
        bool HandleErrorAndExceptionXML(string aXML, TProcessUpdateActivePage _ProcessUpdateActivePage);

        /// <summary>
        /// Handle the error XML
        /// </summary>
        /// <param name="aXML">XML source</param>
        /// <param name="_ProcessUpdateActivePage">the action of update active page</param>
        /// <returns>success or fail</returns>
        bool HandleErrorXML(string aXML, TProcessUpdateActivePage _ProcessUpdateActivePage);

        /// <summary>
        /// Handle the exception XML
        /// </summary>
        /// <param name="aXML">XML source</param>
        /// <returns>success or fail</returns>
        bool HandleExceptionXML(string aXML);

        /// <summary>
        /// Set error message
        /// </summary>
        /// <param name="aClass">class name</param>
        /// <param name="aMethod">method name</param>
        /// <param name="aModule">module name</param>
        /// <param name="aMessage">error message</param>
        /// <param name="aHandle">show form or not</param>
        void SetErrorMessage(string aClass, string aMethod, string aModule, string aMessage, bool aHandle);

        /// <summary>
        /// Set exception message
        /// </summary>
        /// <param name="aClass">class name</param>
        /// <param name="aMethod">method name</param>
        /// <param name="aModule">module name</param>
        /// <param name="aMessage">error message</param>
        /// <param name="aHandle">show form or not</param>
        /// <param name="aCallStack">calling stack info </param>
        void SetExceptionMessage(string aClass, string aMethod, string aModule, string aMessage, bool aHandle, string aCallStack);

        /// <summary>
        /// Handle error and exception
        /// </summary>
        void HandleError();
    }
}
