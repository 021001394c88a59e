/*
 * View model for the status bar. It listens to at most one notification service at a time and
 * routes each notification, by category, onto the Progress model or the two data-information
 * strings that the view binds to. ActivateStatusBarNotificationService switches services: it
 * detaches and clears for the old one, then attaches to the new one and calls its
 * LoadLaterStatusBarMessage. The finalizer also detaches the handler, and it is the only other
 * place that touches the subscription.
 */
using System;
using System.Waf.Applications;
using System.ComponentModel.Composition;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business.StatusBar;

namespace Torritix.Tuning.Common.Applications.StatusBar
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export]
    public class StatusBarViewModel : ViewModel<IStatusBarView>
    {
        /// <summary>
        /// Property-name strings passed to RaisePropertyChanged; they must equal the property names
        /// for bindings to update.
        /// </summary>
        private const string C_Prop_Progress = "Progress";
        private const string C_Prop_TotalDataInformation = "TotalDataInformation";
        private const string C_Prop_SelectedDataInformation = "SelectedDataInformation";


        /// <summary>
        /// Stays null until ActivateStatusBarNotificationService is called, and is reset to null by
        /// passing null there.
        /// </summary>
        private IStatusBarNotificationService FNotificationService = null;

        private Progress FProgress;
        private string FTotalDataInformation;
        private string FSelectedDataInformation;

        public Progress Progress
        {
            get
            {
                return FProgress;
            }
            set
            {
                if (FProgress != value)
                {
                    FProgress = value;
                    RaisePropertyChanged(C_Prop_Progress);
                }
            }
        }
        public string TotalDataInformation
        {
            get
            {
                return FTotalDataInformation;
            }
            set
            {
                if (FTotalDataInformation != value)
                {
                    FTotalDataInformation = value;
                    RaisePropertyChanged(C_Prop_TotalDataInformation);
                }
            }
        }
        public string SelectedDataInformation
        {
            get
            {
                return FSelectedDataInformation;
            }
            set
            {
                if (FSelectedDataInformation != value)
                {
                    FSelectedDataInformation = value;
                    RaisePropertyChanged(C_Prop_SelectedDataInformation);
                }
            }
        }

        [ImportingConstructor]
        public StatusBarViewModel(IStatusBarView aView)
            : base(aView)
        {
            // Progress is created before any service can be attached, so the notification handlers
            // can dereference it without a null check.
            Progress = new Progress();   
        }
        
        ~StatusBarViewModel()
        {
            if (FNotificationService != null)
            {
                FNotificationService.NotificationReceived -= FNotificationService_NotificationReceived;
                FNotificationService = null;
            }
        }

        /// <summary>
        /// Resets visibility, current value and message, and empties both info strings; ProgressMax
        /// is left as it was.
        /// </summary>
        private void Clear()
        {
            TotalDataInformation = string.Empty;
            SelectedDataInformation = string.Empty;
            Progress.Visible = false;
            Progress.CurrentProgress = 0;
            Progress.ProgressMessage = string.Empty;
        }

        #region Update UX when sth received
        private void PassProgressMessage(string aMessage)
        {
            // A null message is ignored and the previous text stays; an empty string is accepted
            // and blanks the message.
            if (aMessage != null)
                Progress.ProgressMessage = aMessage;
        }
        #endregion

        #region internal message notification
        /// <summary>
        /// Categories not handled in the switch leave all state unchanged. ShowProgessing and
        /// HideProgessing ignore aMessage, and the two info categories assign it as is, including
        /// null.
        /// </summary>
        private void FNotificationService_NotificationReceived(StatusNotificationCategory aCategory, string aMessage)
        {
            switch (aCategory)
            {
                case StatusNotificationCategory.Message:
                    PassProgressMessage(aMessage);
                    break;
                case StatusNotificationCategory.ShowProgessing:
                    Progress.Visible = true;
                    break;
                case StatusNotificationCategory.HideProgessing:
                    Progress.Visible = false;
                    break;
                case StatusNotificationCategory.TotalDataInfo:
                    TotalDataInformation = aMessage;
                    break;
                case StatusNotificationCategory.SelectedDataInfo:
                    SelectedDataInformation = aMessage;
                    break;
                case StatusNotificationCategory.Clear:
                    Clear();
                    break;
            }
        }
        #endregion

        #region  Public interface
        /// <summary>
        /// Passing the instance that is already attached still unsubscribes it, clears the display
        /// and subscribes it again, so its handler stays attached once.
        /// </summary>
        public void ActivateStatusBarNotificationService(IStatusBarNotificationService aService)
        {
            // The old handler is removed before Clear, so the old service can no longer write into
            // the display after it has been reset.
            if (FNotificationService != null)
            {
                FNotificationService.NotificationReceived -= FNotificationService_NotificationReceived;
                Clear();
            }

            FNotificationService = aService;
            // Passing null leaves the view model detached, with a cleared display if a service was
            // attached before.
            if (FNotificationService != null)
            {
                FNotificationService.NotificationReceived += FNotificationService_NotificationReceived;
                // This call comes after the handler is attached, so any notification the service
                // raises during it reaches this view model.
                FNotificationService.LoadLaterStatusBarMessage();
            }
        }
        #endregion
    }
}
