/*
 * Shows a view model as a dialog, owned by either another view model or a view.
 */
using System.Windows;
using System.Waf.Applications;

namespace Torritix.Tuning.Common.Applications.Interfaces
{
    public interface IDialogService
    {
        bool? ShowDialog(ViewModel aOwnerViewModel, ViewModel aViewModel);
        bool? ShowDialog(IView aOwnerView, ViewModel aViewModel);
    }
}
