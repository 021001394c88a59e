//Common service for all viewmodels

namespace Torritix.Tuning.Common.Applications.Interfaces
{
    public interface ICursorService
    {
        /// <summary>
        /// Shows the wait cursor.
        /// </summary>
        void ShowWaitCursor();

        /// <summary>
        /// Shows the wait cursor.
        /// </summary>
        /// <param name="bolManualHide">If set to <c>true</c> [bol manual hide].</param>
        void ShowWaitCursor(bool bolManualHide);

        /// <summary>
        /// Hides the wait cursor.
        /// </summary>
        void HideWaitCursor();
    }
}
