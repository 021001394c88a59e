/*
 * Base for dialog view models. The constructor creates a DialogBaseDataModel and wires its
 * EvaluateInputData callback to ValidateData, so the data model can ask the view model to validate
 * its input. Derived classes override ValidateData to report problems as UserMessage items, or
 * override InitializeOpenCloseDataModel to supply another data model.
 */
namespace Quest.Tuning.Common.Applications.ViewModels
{
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Waf.Applications;


    using Quest.Tuning.Common.Applications.DataModels;
    using Quest.Tuning.Common.Foundation;

    public abstract class DialogViewModelBase<TView> : ViewModel<TView>
        where TView : IView
    {
        #region Fields

        private DialogBaseDataModel FOpenCloseDataModel;
        #endregion

        #region Properties

        public DialogBaseDataModel OpenCloseDataModel
        {
            get
            {
                return FOpenCloseDataModel;
            }

            protected set
            {
                if (FOpenCloseDataModel != value)
                {
                    FOpenCloseDataModel = value;
                    this.RaisePropertyChanged(() => this.OpenCloseDataModel);
                }
            }
        }
        #endregion

        #region Constructors
        public DialogViewModelBase(TView aView)
            :base(aView)
        {
            // This virtual call runs from the base constructor, so a derived override executes
            // before the derived constructor body and must not depend on state set there.
            InitializeOpenCloseDataModel();
        }


        #endregion

        #region Functions
        protected virtual bool ValidateData(out List<UserMessage> aListMsgs)
        {
            // By default all input is accepted and the message list is empty.
            aListMsgs = new List<UserMessage>();
            return true;
        }

        protected virtual void InitializeOpenCloseDataModel()
        {
            this.OpenCloseDataModel = new DialogBaseDataModel();
            this.OpenCloseDataModel.EvaluateInputData = new DialogBaseDataModel.EvaluateInput(ValidateData);
        }
        #endregion
    }
}
