using System;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// Brings engine results onto the UI: what is not an exception goes to its update through BeginInvoke.
    /// </summary>
    public abstract class Dispatcher
    {
        protected abstract void ApplicationDoEvent();

        protected abstract void BeginInvoke(Delegate method, params object[] args);

        /// <returns>True when the XML is an exception, which is handled there</returns>
        protected abstract bool HandleErrorAndException(string aXml, TProcessUpdateActivePage aProcessUpdateActiveTab);

        /// <returns>True when the XML is an exception, which is handled there</returns>
        protected abstract bool HandleExceptionXML(string aXML);

        /// <summary>
        /// Checks engine XML for errors and exceptions and, unless it is an exception, posts it to
        /// its update; XML with no update is only checked for an exception.
        /// </summary>
        /// <returns>True when the XML was an exception</returns>
        public bool DispatchXML(string aXML, TProcessUpdateActivePage aProcessUpdateActivePage)
        {
            if (aProcessUpdateActivePage == null)
                return HandleExceptionXML(aXML);
            if (HandleErrorAndException(aXML, aProcessUpdateActivePage))
                return true;
            BeginInvoke(aProcessUpdateActivePage, aXML);
            return false;
        }

        /// <summary>
        /// Lets the UI handle what waits for it
        /// </summary>
        public void DoEvents()
        {
            ApplicationDoEvent();
        }
    }
}
