/*
 * Carries no data; only signals that a tab was deleted.
 */
namespace Torritix.Tuning.Common.Applications.Tab
{
    using System;

    public class TabDeletedEventArgs:EventArgs
    {
    }
}
