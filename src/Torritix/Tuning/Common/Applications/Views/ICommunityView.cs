namespace Torritix.Tuning.Common.Applications.Views
{
    using System.Waf.Applications;

    /// <summary>
    /// The view of the in-client community browser; the caller's view implements it
    /// </summary>
    public interface ICommunityView : IView
    {
    }
}
