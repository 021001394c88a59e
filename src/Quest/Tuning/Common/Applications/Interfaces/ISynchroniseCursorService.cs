namespace Quest.Tuning.Common.Applications.Interfaces
{
    /// <summary>
    /// Provides a service to show waiting cursor
    /// </summary>
    public interface ISynchroniseCursorService
    {
        void ShowWaitCursor();

        void ShowWaitCursor(bool bolManualHide);

        void HideWaitCursor();
    }
}
