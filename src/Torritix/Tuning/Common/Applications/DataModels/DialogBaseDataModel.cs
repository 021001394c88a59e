using System;
using System.Collections.Generic;
using System.Waf.Applications;
using System.Windows.Input;
using Torritix.Tuning.Common.Foundation.Report;

namespace Torritix.Tuning.Common.Applications.DataModels
{
    /// <summary>
    /// Checks the input of a dialog
    /// </summary>
    /// <param name="aListMsgs">What the check reports</param>
    /// <returns>True when the input is good</returns>
    public delegate bool DEvaluateInputData(out List<UserMessage> aListMsgs);

    /// <summary>
    /// The open/close model of a dialog: OK runs the input check and, when it passes, closes the
    /// dialog with WindowCloseResult true; the caller's dialog sets false on cancel.
    /// </summary>
    public class DialogBaseDataModel : DataModel
    {
        private bool? FWindowCloseResult;

        public DialogBaseDataModel()
            : this(null, null)
        {
        }

        /// <param name="aValidateInput">Tells whether the input is good</param>
        /// <param name="aCanOK">Tells whether OK may run</param>
        public DialogBaseDataModel(Func<bool> aValidateInput, Func<bool> aCanOK)
        {
            if (aValidateInput != null)
                EvaluateInputData = (out List<UserMessage> aListMsgs) =>
                {
                    aListMsgs = new List<UserMessage>();
                    return aValidateInput();
                };
            OKCommand = new DelegateCommand(OK, aCanOK);
        }

        /// <summary>
        /// Gets or sets the input check that OK runs
        /// </summary>
        public DEvaluateInputData EvaluateInputData { get; set; }

        public ICommand OKCommand { get; private set; }

        public bool? WindowCloseResult
        {
            get { return FWindowCloseResult; }
            set
            {
                if (FWindowCloseResult != value)
                {
                    FWindowCloseResult = value;
                    RaisePropertyChanged(() => WindowCloseResult);
                }
            }
        }

        private void OK()
        {
            List<UserMessage> lMessages;
            if (EvaluateInputData == null || EvaluateInputData(out lMessages))
                WindowCloseResult = true;
        }
    }
}
