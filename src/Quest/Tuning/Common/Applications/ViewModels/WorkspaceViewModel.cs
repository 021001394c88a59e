/*
 * Base for view models that own a WorkspaceDataModel. Derived classes build it in CreateWorkspace,
 * and it then stays fixed for the object's lifetime.
 */
namespace Quest.Tuning.Common.Applications.ViewModels
{
    using System.Waf.Applications;

    using Quest.Tuning.Common.Applications.DataModels;

    public abstract class WorkspaceViewModel<TView> : ViewModel<TView>
        where TView : IView
    {
        #region Fields

        protected readonly WorkspaceDataModel FWorkSpace;
        #endregion

        #region Functions

        protected abstract WorkspaceDataModel CreateWorkspace();

        #endregion

        #region Properties

        public WorkspaceDataModel Workspace
        {
            get
            {
                return FWorkSpace;
            }
        }

        #endregion

        #region Constructors

        public WorkspaceViewModel(TView aView)
            : base(aView)
        {
            // CreateWorkspace runs from the base constructor, so a derived override executes
            // before its own constructor body and cannot use state set there.
            this.FWorkSpace = CreateWorkspace();
        }

        #endregion
    }
}
