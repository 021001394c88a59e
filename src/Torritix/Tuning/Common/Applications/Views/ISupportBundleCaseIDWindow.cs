namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// The view of the dialog that asks for a case or service request ID; the caller's view implements it
    /// </summary>
    public interface ISupportBundleCaseIDWindow : IView
    {
    }
}
