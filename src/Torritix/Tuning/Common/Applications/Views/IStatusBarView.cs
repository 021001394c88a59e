namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// The view of the status bar; the caller's view implements it
    /// </summary>
    public interface IStatusBarView : IView
    {
    }
}
