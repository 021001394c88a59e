/*
 * Tests the OK path of dialog view models: the support case-ID dialog composed from the container,
 * a dialog whose input check the test switches, and the data model on its own. OK sets
 * WindowCloseResult to true only once the check passes, and otherwise leaves it null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Torritix.Tuning.Common.Applications.DataModels;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Foundation.Report;
using Xunit;

namespace Torritix.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Exported so composition finds an ISupportBundleCaseIDWindow part.
        /// </summary>
        [Export(typeof(ISupportBundleCaseIDWindow))]
        public class CaseIDWindow : ISupportBundleCaseIDWindow
        {
        }

        private class CheckedDialog : DialogViewModelBase<ISupportBundleCaseIDWindow>
        {
            public bool Valid;

            public CheckedDialog() : base(new CaseIDWindow())
            {
            }

            /// <summary>
            /// Always hands back a message but lets the Valid field decide the outcome, so the test
            /// can switch between a failing and a passing check.
            /// </summary>
            protected override bool ValidateData(out List<UserMessage> aListMsgs)
            {
                aListMsgs = new List<UserMessage> { new UserMessage("The name is missing.") };
                return Valid;
            }
        }

        [Fact]
        public void CaseIDDialogOKNeedsTheChosenIDAndClosesWithTrue()
        {
            var lDialog = Composition.Create(typeof(CaseIDWindow)).GetExportedValue<SupportBundleCaseIDViewModel>();
            ICommand lOK = lDialog.OpenCloseDataModel.OKCommand;
            int lChanged = 0;
            lOK.CanExecuteChanged += (s, e) => lChanged++;

            Assert.False(lOK.CanExecute(null));
            // A blank case ID still counts as missing. After CaseIDChecked is cleared, the service
            // request ID is what OK needs. Each of the four sets raises CanExecuteChanged once,
            // even the one that leaves OK disabled.
            lDialog.StringCaseID = " ";
            Assert.False(lOK.CanExecute(null));
            lDialog.StringCaseID = "42";
            Assert.True(lOK.CanExecute(null));
            lDialog.CaseIDChecked = false;
            Assert.False(lOK.CanExecute(null));
            lDialog.StringServiceRequestID = "SR7";
            Assert.True(lOK.CanExecute(null));
            Assert.Equal(4, lChanged);

            Assert.Null(lDialog.OpenCloseDataModel.WindowCloseResult);
            lOK.Execute(null);
            Assert.True(lDialog.OpenCloseDataModel.WindowCloseResult);
        }

        [Fact]
        public void OKLeavesTheDialogOpenWhileTheInputCheckFails()
        {
            var lDialog = new CheckedDialog();
            lDialog.OpenCloseDataModel.OKCommand.Execute(null);
            Assert.Null(lDialog.OpenCloseDataModel.WindowCloseResult);
            lDialog.Valid = true;
            lDialog.OpenCloseDataModel.OKCommand.Execute(null);
            Assert.True(lDialog.OpenCloseDataModel.WindowCloseResult);

            // With its first delegate answering false, OK leaves the result unset.
            var lModel = new DialogBaseDataModel(() => false, () => true);
            lModel.OKCommand.Execute(null);
            Assert.Null(lModel.WindowCloseResult);
        }
    }
}
