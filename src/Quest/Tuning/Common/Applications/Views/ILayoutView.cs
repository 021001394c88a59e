/*
 * Declares a view that can save and load its layout.
 */
using System.Windows;
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.Views
{
    public interface ILayoutView : IView
    {
        void SaveLayout();

        void LoadLayout();
    }
}
