/*
 * Read-only tab state; ITabService uses Tag to find a tab and change its visibility.
 */
namespace Torritix.Tuning.Common.Applications.Tab
{
    public interface ITabItem
    {
        string Name { get; }

        bool IsSelected { get; }

        int Order { get; }

        bool Visible { get; }

        object Tag { get; }

        string ToolTip { get; }
    }
}
