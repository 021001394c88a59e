/*
 * Abstract view model for a support bundle dialog. It holds instruction and section texts, contact
 * and problem-description fields, a help-improve hyperlink with its visibility and command, and
 * three action commands: send to support, save and close, and close. Every setter stores the value
 * and raises a notification only when it differs from the current one. Subclasses must supply the
 * HelpImprove, SupportWeb and SupportEmail strings. Beyond holding state and notifying bindings,
 * the class contains no logic.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Input;
using Torritix.Tuning.Common.Applications.Views;
using System.Waf.Applications;
using System.Windows;

namespace Torritix.Tuning.Common.Applications.ViewModels
{
    public abstract class SupportBundleBaseViewModel : ViewModel<ISupportBundleView>
    {
        #region PropertyNames
        /// <summary>
        /// Each value must equal the name of the property it announces. In the next group the
        /// values carry a "String" prefix that the constant names lack; for example,
        /// C_Prop_Instruction holds "StringInstruction".
        /// </summary>
        private const string C_Prop_SendToSupportCommand = "SendToSupportCommand";
        private const string C_Prop_SaveAndCloseCommand = "SaveAndCloseCommand";
        private const string C_Prop_CloseCommand = "CloseCommand";
        private const string C_Prop_OpenSupportLinkCommand = "OpenSupportLinkCommand";

        private const string C_Prop_Instruction = "StringInstruction";
        private const string C_Prop_TraceLogFiles = "StringTraceLogFiles";
        private const string C_Prop_SystemInformation = "StringSystemInformation";
        private const string C_Prop_Company = "StringCompany";
        private const string C_Prop_Contact = "StringContact";
        private const string C_Prop_Phone = "StringPhone";
        private const string C_Prop_Email = "StringEmail";
        private const string C_Prop_Description = "StringDescription";
        private const string C_Prop_ProblemDetails = "StringProblemDetails";

        private const string C_Prop_HelpImproveHyperlink = "HelpImproveHyperlink";
        private const string C_Prop_HelpImproveHyperlinkVisible = "HelpImproveHyperlinkVisible";
        private const string C_Prop_HelpImproveHyperlinkCommand = "HelpImproveHyperlinkCommand";
        #endregion

        #region Constructor Destructor
        /// <summary>
        /// Marks the constructor MEF composition uses, with the view supplied by the container.
        /// </summary>
        [ImportingConstructor]
        public SupportBundleBaseViewModel(ISupportBundleView aView)
            : base(aView)
        {
        }
        #endregion

        #region Variables
        /// <summary>
        /// All text fields start null until assigned.
        /// </summary>
        private string FStringInstruction;
        private string FStringTraceLogFiles;
        private string FStringSystemInformation;
        private string FStringCompany;
        private string FStringContact;
        private string FStringPhone;
        private string FStringEmail;
        private string FStringDescription;
        private string FStringProblemDetails;

        private string FHelpImproveHyperlink;
        /// <summary>
        /// Starts false until something sets HelpImproveHyperlinkVisible.
        /// </summary>
        private bool FHelpImproveHyperlinkVisible;
        private ICommand FHelpImproveHyperlinkCommand;

        private ICommand FSendToSupportCommand;
        private ICommand FSaveAndCloseCommand;
        private ICommand FCloseCommand;
        #endregion

        /// <summary>
        /// Read-only texts that each concrete subclass must provide. They never raise change
        /// notifications.
        /// </summary>
        public abstract string HelpImprove { get; }
        public abstract string SupportWeb { get; }
        public abstract string SupportEmail { get; }

        #region Property
        public string StringInstruction
        {
            get { return FStringInstruction; }
            set
            {
                // Strings compare by value: re-setting identical text raises nothing, while a
                // change from null to empty text does notify. The same rule holds for each string
                // property below.
                if (FStringInstruction != value)
                {
                    FStringInstruction = value;
                    RaisePropertyChanged(C_Prop_Instruction);
                }
            }
        }

        public string StringTraceLogFiles
        {
            get { return FStringTraceLogFiles; }
            set
            {
                if (FStringTraceLogFiles != value)
                {
                    FStringTraceLogFiles = value;
                    RaisePropertyChanged(C_Prop_TraceLogFiles);
                }
            }
        }

        public string StringSystemInformation
        {
            get { return FStringSystemInformation; }
            set
            {
                if (FStringSystemInformation != value)
                {
                    FStringSystemInformation = value;
                    RaisePropertyChanged(C_Prop_SystemInformation);
                }
            }
        }

        public string StringCompany
        {
            get { return FStringCompany; }
            set
            {
                if (FStringCompany != value)
                {
                    FStringCompany = value;
                    RaisePropertyChanged(C_Prop_Company);
                }
            }
        }

        public string StringContact
        {
            get { return FStringContact; }
            set
            {
                if (FStringContact != value)
                {
                    FStringContact = value;
                    RaisePropertyChanged(C_Prop_Contact);
                }
            }
        }

        public string StringPhone
        {
            get { return FStringPhone; }
            set
            {
                if (FStringPhone != value)
                {
                    FStringPhone = value;
                    RaisePropertyChanged(C_Prop_Phone);
                }
            }
        }

        public string StringEmail
        {
            get { return FStringEmail; }
            set
            {
                if (FStringEmail != value)
                {
                    FStringEmail = value;
                    RaisePropertyChanged(C_Prop_Email);
                }
            }
        }

        public string StringDescription
        {
            get { return FStringDescription; }
            set
            {
                if (FStringDescription != value)
                {
                    FStringDescription = value;
                    RaisePropertyChanged(C_Prop_Description);
                }
            }
        }

        public string StringProblemDetails
        {
            get { return FStringProblemDetails; }
            set
            {
                if (FStringProblemDetails != value)
                {
                    FStringProblemDetails = value;
                    RaisePropertyChanged(C_Prop_ProblemDetails);
                }
            }
        }

        /// <summary>
        /// Hyperlink text, its visibility flag and its command are separate properties, each with
        /// its own notification. Setting one does not update the others.
        /// </summary>
        public string HelpImproveHyperlink
        {
            get { return FHelpImproveHyperlink; }
            set
            {
                if (FHelpImproveHyperlink != value)
                {
                    FHelpImproveHyperlink = value;
                    RaisePropertyChanged(C_Prop_HelpImproveHyperlink);
                }
            }
        }

        public bool HelpImproveHyperlinkVisible
        {
            get { return FHelpImproveHyperlinkVisible; }
            set
            {
                if (FHelpImproveHyperlinkVisible != value)
                {
                    FHelpImproveHyperlinkVisible = value;
                    RaisePropertyChanged(C_Prop_HelpImproveHyperlinkVisible);
                }
            }
        }

        public ICommand HelpImproveHyperlinkCommand
        {
            get { return FHelpImproveHyperlinkCommand; }
            set
            {
                if (FHelpImproveHyperlinkCommand != value)
                {
                    FHelpImproveHyperlinkCommand = value;
                    RaisePropertyChanged(C_Prop_HelpImproveHyperlinkCommand);
                }
            }
        }

        /// <summary>
        /// Action commands are stored as given. This class neither creates nor runs them, and
        /// re-assigning the same reference raises nothing.
        /// </summary>
        public ICommand SendToSupportCommand
        {
            get { return FSendToSupportCommand; }
            set
            {
                if (FSendToSupportCommand != value)
                {
                    FSendToSupportCommand = value;
                    RaisePropertyChanged(C_Prop_SendToSupportCommand);
                }
            }
        }

        public ICommand SaveAndCloseCommand
        {
            get { return FSaveAndCloseCommand; }
            set
            {
                if (FSaveAndCloseCommand != value)
                {
                    FSaveAndCloseCommand = value;
                    RaisePropertyChanged(C_Prop_SaveAndCloseCommand);
                }
            }
        }

        public ICommand CloseCommand
        {
            get { return FCloseCommand; }
            set
            {
                if (FCloseCommand != value)
                {
                    FCloseCommand = value;
                    RaisePropertyChanged(C_Prop_CloseCommand);
                }
            }
        }
        #endregion
    }
}
