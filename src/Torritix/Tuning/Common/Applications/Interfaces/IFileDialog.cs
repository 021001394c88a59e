/*
 * Shows open and save file dialogs filtered by the given file types, with a default type and name,
 * and returns an SSFileDialogResult.
 */
namespace Torritix.Tuning.Common.Applications.Interfaces
{
    using Torritix.Tuning.Common.Applications.DataModels;
    using System.Collections.Generic;
    using System.Waf.Applications.Services;

    public interface IFileDialog
    {
        /// <summary>
        /// Only the open dialog can allow choosing several files.
        /// </summary>
        SSFileDialogResult ShowOpenFileDialog(object owner, IEnumerable<FileType> fileTypes, FileType defaultFileType, string defaultFileName, bool canMultiSelected);

        SSFileDialogResult ShowSaveFileDialog(object owner, IEnumerable<FileType> fileTypes, FileType defaultFileType, string defaultFileName);
        
    }
}
