/*
 * Holds the observable state of a dockable workspace window. This covers whether it may be closed,
 * floated or hidden, whether it is closed, opened, active or visible, and which caption parts are
 * shown. Every setter raises a change notification only when the value differs. Closing works in
 * two parts: CloseCommand only raises RequestClose for a listener to act on, while setting
 * IsClosed keeps IsOpened as its opposite through OnIsClosedChanged.
 */
using System;
using System.Windows.Input;
using Torritix.Tuning.Common.Applications.Interfaces;
using System.Waf.Applications;

namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class WorkspaceDataModel : BaseUIDataModel
    {
        #region Private Fields
        bool FAllowClose;
        bool FAllowFloat;
        bool FAllowHide;
        bool FIsClosed;
        /// <summary>
        /// Stays null until IsClosed first changes or IsOpened is set directly. Because IsClosed
        /// starts false, setting IsClosed to false at first does nothing and leaves this null.
        /// </summary>
        bool? FIsOpened;
        bool FIsActive;
        bool FIsVisible;
        bool FShowCaptionImage;
        bool FShowCloseButton;
        ICommand _closeCommand;
        #endregion

        #region Public Events
        public event EventHandler RequestClose;
        #endregion

        #region Constructors
        public WorkspaceDataModel()
        {
            FAllowClose = false; //默认情况下不允许关闭
            FAllowFloat = false; //默认不允许浮动显示
            FAllowHide = true;   //默认允许隐藏停靠窗口 
            FIsClosed = false;   //默认不关闭窗口
            FIsOpened = null;    //默认为不指定，新窗口默认是Opened。       
            FIsActive = false;   //默认不被激活
            FIsVisible = true;   //默认可见 
            FShowCaptionImage = false;
            FShowCloseButton = false;
        }
        #endregion

        #region Properties
        public bool IsClosed
        {
            get { return FIsClosed; }
            set
            {
                if (FIsClosed != value)
                {
                    FIsClosed = value;
                    RaisePropertyChanged(() => IsClosed);
                    // Runs after the IsClosed notification, so listeners see IsClosed change
                    // before IsOpened. For example, setting true notifies IsClosed, then IsOpened
                    // becomes false with its own notification.
                    OnIsClosedChanged(FIsClosed);
                }
            }
        }
        
        /// <summary>
        /// Setting IsOpened directly does not touch IsClosed, so the two values can disagree.
        /// </summary>
        public bool? IsOpened
        {
            get { return FIsOpened; }
            set
            {
                if (FIsOpened != value)
                {
                    FIsOpened = value;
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
                    RaisePropertyChanged(() => ShowCloseButton);
                }
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                // Created on first read and reused afterwards. It is built without a CanExecute
                // check, so the command is always executable.
                if (_closeCommand == null)
                {
                    _closeCommand = new DelegateCommand(this.OnRequestClose);
                }
                return _closeCommand;
            }
        }

        #endregion

        #region Protected Methods
        /// <summary>
        /// 工作区的窗口发送要关闭请求消息。
        /// 工作区不会直关闭。而是有对应的控制器来处理。
        /// </summary>
        /// <param name="param"></param>
        protected virtual void OnRequestClose(object param)
        {
            // The command parameter is ignored and IsClosed is not changed here. With no
            // subscriber, executing CloseCommand has no effect.
            if (RequestClose != null)
            {
                RequestClose(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An override that does not call the base loses the rule that IsOpened mirrors IsClosed.
        /// </summary>
        protected virtual void OnIsClosedChanged(bool aNewValue)
        {
            //打开状态始终与关闭状态相反。
            IsOpened = !aNewValue;
        }
        #endregion

    }//End of WorkspaceDataModel.
}//End of Torritix.Tuning.Common.Applications.DataModels
