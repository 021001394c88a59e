namespace Torritix.Tuning.Common.Business.StatusBar
{
    /// <summary>
    /// What provides the status bar
    /// </summary>
    public interface IStatusBarProvider
    {
    }
}
