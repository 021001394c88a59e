/*
 * Base view model that builds its workspace data model once, in the constructor, from a factory
 * method that subclasses supply, and exposes it read-only.
 */
namespace Torritix.Tuning.Common.Applications.ViewModels
{
    using Torritix.Tuning.Common.Applications.DataModels;
    using System.Waf.Applications;

    public abstract class WorkspaceViewModel<TView> : ViewModel<TView>
        where TView : IView
    {
        protected readonly WorkspaceDataModel FWorkSpace;
        #region Constructors

        public WorkspaceViewModel(TView aView) 
            : base(aView) 
        {
            // This runs in the base constructor, so an override executes before subclass
            // constructor bodies and cannot use state they set.
            FWorkSpace = CreateWorkspace();
        }

        #endregion

        #region Methods

        protected abstract WorkspaceDataModel CreateWorkspace();

        #endregion

        #region Properties

         public WorkspaceDataModel Workspace
         {
             get { return FWorkSpace; }
         }
        #endregion
    }
}
