/*
 * Declares handling of error and exception reports passed as XML strings, some with a
 * TProcessUpdateActivePage argument, each returning a bool. It also declares recording an error or
 * exception message by class, method and module, plus a parameterless HandleError.
 */
using Quest.Tuning.Common.Business;

namespace Quest.Tuning.Common.Applications.Services
{
    public interface IWpfErrHandlerService
    {
        bool HandleErrorAndExceptionXML(string aXML, TProcessUpdateActivePage _ProcessUpdateActivePage);
        bool HandleErrorXML(string aXML, TProcessUpdateActivePage _ProcessUpdateActivePage);
        bool HandleExceptionXML(string aXML);

        void SetErrorMessage(string aClass, string aMethod, string aModule,
                                    string aMessage, bool aHandle);

        void SetExceptionMessage(string aClass, string aMethod, string aModule,
                                    string aMessage, bool aHandle,
                                    string aCallStack);

        void HandleError();
    }
}
