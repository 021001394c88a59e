/*
 * Shows messages, warnings, errors and questions to the user, each tied to an owner object, with
 * optional titles.
 */
using System.Windows;

namespace Torritix.Tuning.Common.Applications.Interfaces
{
    public interface IShowMessageService
    {
        void ShowMessage(object owner, string message);

        void ShowMessage(object owner, string aTitil, string message);

        void ShowWarning(object owner, string message);

        void ShowWarning(object owner, string aTitil, string message);

        void ShowError(object owner, string message);

        void ShowError(object owner, string aTitile, string message);

        /// <summary>
        /// Returns a nullable bool, while the yes/no overloads below return a plain bool.
        /// </summary>
        bool? ShowQuestion(object owner, string message);

        bool ShowYesNoQuestion(object owner, string message);

        bool ShowYesNoQuestion(object owner, string title, string message);

        /// <summary>
        /// The only warning prompt that returns an answer, and it needs a title.
        /// </summary>
        bool ShowYesNoWarning(object owner, string title, string message);

    }
}
