/*
 * Declares showing and hiding a wait cursor, with an overload taking a bolManualHide flag.
 */
namespace Quest.Tuning.Common.Applications.Interfaces
{
    public interface ICursorService
    {
        void ShowWaitCursor();

        void ShowWaitCursor(bool bolManualHide);

        void HideWaitCursor();
    }
}
