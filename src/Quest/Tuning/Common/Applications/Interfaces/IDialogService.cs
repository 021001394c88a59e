/*
 * Declares showing a view model as a modal dialog, owned either by another view model or by a
 * view, with a nullable bool result.
 */
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.Interfaces
{

    public interface IDialogService
    {
             /// <summary>
             /// For WPF
             /// </summary>
        bool? ShowDialog(ViewModel aOwnerViewModel,ViewModel aViewModel);
        bool? ShowDialog(IView aOwnerView,ViewModel aViewModel);
    }
}
