/*
 * Declares open and save file dialogs that take an owner, the offered file types, a default type
 * and a default file name, and return an SSFileDialogResult. Only the open dialog takes a
 * multi-select flag.
 */
using System.Collections.Generic;
using Quest.Tuning.Common.Applications.DataModels;
using System.Waf.Applications.Services;

namespace Quest.Tuning.Common.Applications.Interfaces
{
    public interface IFileDialog
    {
        SSFileDialogResult ShowOpenFileDialog(object owner, IEnumerable<FileType> fileTypes, FileType defaultFileType, string defaultFileName, bool canMultiSelected);

        SSFileDialogResult ShowSaveFileDialog(object owner, IEnumerable<FileType> fileTypes, FileType defaultFileType, string defaultFileName);
    }
}
