/*
 * Passed to TabDeleting handlers, which may set Cancel.
 */
namespace Torritix.Tuning.Common.Applications.Tab
{
    using System;

    public class TabDeletingEventArgs:EventArgs 
    {
        public bool Cancel { get; set; }
    }
}
