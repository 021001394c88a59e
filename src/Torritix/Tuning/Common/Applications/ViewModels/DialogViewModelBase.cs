/*
 * Generic dialog base that gives every dialog view model a DialogBaseDataModel. Its
 * EvaluateInputData delegate is wired to the overridable ValidateData, which by default accepts
 * everything with an empty message list. Subclasses can either override ValidateData to validate
 * or override InitializeOpenCloseDataModel to build a different model.
 */
using System.ComponentModel.Composition;
using Torritix.Tuning.Common.Applications.Views;
using System.Linq.Expressions;
using System.Waf.Applications;
using Torritix.Tuning.Common.Applications.DataModels;
using System.Waf.Applications.Services;
using Torritix.Tuning.Common.Foundation;
using Torritix.Tuning.Common.Foundation.Report;
using System.Collections.Generic;

namespace Torritix.Tuning.Common.Applications.ViewModels
{
    public abstract class DialogViewModelBase<TView> : ViewModel<TView>
        where TView : IView
    {
        private DialogBaseDataModel FOpenCloseDataModel;

        public DialogBaseDataModel OpenCloseDataModel
        {
            get { return FOpenCloseDataModel; }
            // Protected setter, so only this class and its subclasses can replace the model.
            // Replacing it with a different instance raises a notification.
            protected set
            {
                if (FOpenCloseDataModel != value)
                {
                    FOpenCloseDataModel = value;
                    RaisePropertyChanged(() => OpenCloseDataModel);
                }
            }
        }

        public DialogViewModelBase(TView aView)
            : base(aView)
        {
            // This virtual call runs from the base constructor, so an override executes before the
            // derived constructor body. The derived class's field initializers have already run,
            // but nothing its constructor sets is available yet.
            InitializeOpenCloseDataModel();
        }

        /// <summary>
        /// Default validation returns true with an empty, non-null message list.
        /// </summary>
        protected virtual bool ValidateData(out List<UserMessage> aListMsgs)
        {
            aListMsgs = new List<UserMessage>();

            return true;
        }
        
        protected virtual void InitializeOpenCloseDataModel()
        {
            OpenCloseDataModel = new DialogBaseDataModel();
            // The lambda forwards the out parameter to ValidateData at call time. An overriding
            // ValidateData therefore takes effect without rebuilding the model.
            OpenCloseDataModel.EvaluateInputData =
                (out List<UserMessage> aListMsgs) => ValidateData(out aListMsgs);
        }
    }
}
