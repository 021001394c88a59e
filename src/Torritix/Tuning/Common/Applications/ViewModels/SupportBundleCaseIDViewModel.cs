/*
 * Dialog view model that asks for either a case ID or a service request ID, with CaseIDChecked
 * choosing which one counts. Each of the three setters raises its own notification and then tells
 * the dialog's OK command to re-query CanCreateEmail. The OK command is therefore enabled exactly
 * when the selected field holds non-whitespace text. The class is exported to MEF as NonShared, so
 * each import gets a new instance.
 */
using System.ComponentModel.Composition;
using Torritix.Tuning.Common.Applications.Views;
using System.Linq.Expressions;
using System.Waf.Applications;
using Torritix.Tuning.Common.Applications.DataModels;
using System.Waf.Applications.Services;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.Common.Foundation.Report;
using System.Windows;

namespace Torritix.Tuning.Common.Applications.ViewModels
{
    /// <summary>
    /// NonShared means every import or resolve creates a fresh instance with fresh field values.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SupportBundleCaseIDViewModel))]
    public class SupportBundleCaseIDViewModel : DialogViewModelBase<ISupportBundleCaseIDWindow>
    {
        #region PropertyNames             
        private const string C_Prop_CaseIDChecked = "CaseIDChecked";
        private const string C_Prop_CaseID = "StringCaseID";
        private const string C_Prop_ServiceRequestID = "StringServiceRequestID";
        private const string C_Prop_ID = "StringID";
        #endregion

        #region Constructor Destructor
        [ImportingConstructor]
        public SupportBundleCaseIDViewModel(ISupportBundleCaseIDWindow aView)
            : base(aView)
        {
        }
        #endregion

        #region Variables
        /// <summary>
        /// Starts true, so at first only the case ID field decides whether OK is allowed.
        /// </summary>
        private bool FCaseIDChecked = true;
        private string FStringCaseID;
        private string FStringServiceRequestID;
        #endregion

        #region Property
        public bool CaseIDChecked
        {
            get { return FCaseIDChecked; }
            set
            {
                if (FCaseIDChecked != value)
                {
                    // After storing and notifying, the next statement raises CanExecuteChanged on
                    // the OK command so the UI re-evaluates CanCreateEmail. The cast assumes
                    // OKCommand is a DelegateCommand; any other type would throw
                    // InvalidCastException here.
                    FCaseIDChecked = value;
                    RaisePropertyChanged(C_Prop_CaseIDChecked);
                    ((DelegateCommand)OpenCloseDataModel.OKCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public string StringCaseID
        {
            get { return FStringCaseID; }
            set
            {
                if (FStringCaseID != value)
                {
                    // Typing in the case ID re-checks OK even when the service request option is
                    // selected; CanCreateEmail then simply ignores this field.
                    FStringCaseID = value;
                    RaisePropertyChanged(C_Prop_CaseID);
                    ((DelegateCommand)OpenCloseDataModel.OKCommand).RaiseCanExecuteChanged();
                }
            }
        }

        public string StringServiceRequestID
        {
            get { return FStringServiceRequestID; }
            set
            {
                if (FStringServiceRequestID != value)
                {
                    // Same re-check as above, for the service request ID.
                    FStringServiceRequestID = value;
                    RaisePropertyChanged(C_Prop_ServiceRequestID);
                    ((DelegateCommand)OpenCloseDataModel.OKCommand).RaiseCanExecuteChanged();
                }
            }
        }
        #endregion

        #region Methods

        protected override void InitializeOpenCloseDataModel()
        {
            // Replaces the base model with one built from two delegates: a function that always
            // returns true, and CanCreateEmail. Unlike the base version, this override does not
            // assign EvaluateInputData.
            OpenCloseDataModel = new DialogBaseDataModel(
                    () => { return true; },
                    CanCreateEmail);
        }

        /// <summary>
        /// Checks only the field chosen by CaseIDChecked. For example, with the case option
        /// checked, a case ID of "  " gives false and "123" gives true, whatever the service
        /// request ID holds. With it unchecked, only the service request ID is tested. Null, empty
        /// and whitespace text all give false.
        /// </summary>
        private bool CanCreateEmail()
        {
            var canCreate = false;

            if (FCaseIDChecked)
            {
                if (!string.IsNullOrWhiteSpace(FStringCaseID))
                {
                    canCreate = true;
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(FStringServiceRequestID))
                {
                    canCreate = true;
                }
            }

            return canCreate;
        }

        #endregion
    }
}
