namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// The view of the main tab area; the caller's view implements it
    /// </summary>
    public interface ITabView : IView
    {
    }
}
