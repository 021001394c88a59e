namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// The view of the support bundle; the caller's view implements it
    /// </summary>
    public interface ISupportBundleView : IView
    {
    }
}
