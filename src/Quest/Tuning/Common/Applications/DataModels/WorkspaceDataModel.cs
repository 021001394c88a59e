/*
 * Extends the base view model with the state a docked workspace pane binds to: close, float and
 * hide permissions, open, closed, active and visible flags, and caption display options. Each
 * setter raises a change notification only when the value actually changes. Closing state drives
 * opening state, because a change of IsClosed is followed by OnIsClosedChanged, which sets
 * IsOpened to the opposite. Closing through the UI takes a separate path, where CloseCommand only
 * raises RequestClose for whoever listens.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.DataModels
{
    public class WorkspaceDataModel : BaseUIDataModel
    {
        private bool FAllowClose;
        private bool FAllowFloat;
        private bool FAllowHide;
        private bool FIsClosed;
        private bool? FIsOpened;
        private bool FIsActive;
        private bool FIsVisible;
        private bool FShowCaptionImage;
        private bool FShowCloseButton;

        /// <summary>
        /// The defaults leave a new workspace open, visible and hideable but not closable or
        /// floatable, with no caption image or close button; the fields are set directly, so no
        /// change events fire.
        /// </summary>
        public WorkspaceDataModel () : base()
        {
            FAllowClose = false;
            FAllowFloat = false;
            FAllowHide = true;
            FIsClosed = false;
            // IsOpened stays null, meaning not yet known, until IsClosed first changes; setting
            // IsClosed to false on a new instance changes nothing and leaves it null.
            FIsOpened = null;
            FIsActive = false;
            FIsVisible = true;
            FShowCaptionImage = false;
            FShowCloseButton = false;
        }

        public bool IsClosed
        {
            get { return FIsClosed; }
            set
            {
                if (FIsClosed != value)
                {
                    FIsClosed = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => IsClosed);

                    // Runs after the IsClosed notification, so listeners see IsClosed change
                    // first; for example, setting IsClosed to true raises IsClosed, then sets
                    // IsOpened to false and raises IsOpened.
                    OnIsClosedChanged(FIsClosed);
                }
            }
        }

        /// <summary>
        /// Setting IsOpened directly does not update IsClosed; only the IsClosed-to-IsOpened
        /// direction is wired.
        /// </summary>
        public bool? IsOpened
        {
            get { return FIsOpened; }
            set
            {
                if (FIsOpened != value)
                {
                    FIsOpened = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => IsOpened);
                }
            }
        }

        public bool IsActive
        {
            get { return FIsActive; }

            set 
            {
                if (FIsActive != value) 
                {
                    FIsActive = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public bool IsVisible
        {
            get { return FIsVisible; }

            set
            {
                if (FIsVisible != value)
                {
                    FIsVisible = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => IsVisible);
                }
            }
        }

        public bool AllowClose
        {
            get { return FAllowClose; }

            set
            {
                if (FAllowClose != value)
                {
                    FAllowClose = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => AllowClose);
                }
            }
        }

        public bool AllowHide
        {
            get { return FAllowHide; }

            set
            {
                if (FAllowHide != value)
                {
                    FAllowHide = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => AllowHide);
                }
            }
        }

        public bool AllowFloat
        {
            get { return FAllowFloat; }

            set
            {
                if (FAllowFloat != value)
                {
                    FAllowFloat = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => AllowFloat);
                }
            }
        }

        public bool ShowCaptionImage
        {
            get { return FShowCaptionImage; }

            set
            {
                if (FShowCaptionImage != value)
                {
                    FShowCaptionImage = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => ShowCaptionImage);
                }
            }
        }

        public bool ShowCloseButton
        {
            get { return FShowCloseButton; }

            set
            {
                if (FShowCloseButton != value)
                {
                    FShowCloseButton = value;

                    // Notify that value is changing
                    RaisePropertyChanged(() => ShowCloseButton);
                }
            }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Created on first read and reused afterwards, so bindings always get the same
                // command instance.
                if (_closeCommand == null)
                    _closeCommand = new DelegateCommand(this.OnRequestClose);
                return _closeCommand;
            }
        }

        public event EventHandler RequestClose;

        /// <summary>
        /// The command parameter is ignored; this only raises RequestClose and does not itself set
        /// IsClosed, so with no subscriber nothing happens.
        /// </summary>
        protected virtual void OnRequestClose(object param)
        {
            if (RequestClose != null)
                RequestClose(this, EventArgs.Empty);
        }

        /// <summary>
        /// A subclass overriding this replaces the IsOpened update unless it calls the base method.
        /// </summary>
        protected virtual void OnIsClosedChanged(bool aNewValue)
        {
            IsOpened = !aNewValue;
        }
    }
}
