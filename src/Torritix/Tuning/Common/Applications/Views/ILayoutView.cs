namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// Base framework for creating layout views
    /// </summary>
    public interface ILayoutView : IView
    {
        /// <summary>
        /// Saves the Layout of the MDI Window to the Registry
        /// </summary>
        void SaveLayout();

        /// <summary>
        /// Loads the Layout of the MDI Window from the Registry
        /// </summary>
        void LoadLayout();
    }
}
