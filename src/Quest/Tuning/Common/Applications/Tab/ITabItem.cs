/*
 * Declares the read-only state of one tab: name, selection, sort order, visibility, owning module
 * object, closability and tooltip.
 */
using System.Waf.Applications;

namespace Quest.Tuning.Common.Applications.Tab
{
    public interface ITabItem
    {

        string Name { get; }

        bool IsSelected { get; }

        int Order { get; }


        bool Visible { get; }

        object Module { get; }

        bool AllowClose { get; }

        string ToolTip { get; }
    }
}
