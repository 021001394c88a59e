/*
 * Read-only result of a file dialog that pairs the chosen file names with the selected FileType.
 */
using System.Waf.Applications.Services;
using System.Waf.Foundation;

namespace Torritix.Tuning.Common.Applications.DataModels
{
    public class SSFileDialogResult
    {
        private readonly string[] fileNames;
        private readonly FileType selectedFileType;

        public SSFileDialogResult() : this(null, null)
        {
        }

        public SSFileDialogResult(string[] fileNames, FileType selectedFileType)
        {
            this.fileNames = fileNames;
            this.selectedFileType = selectedFileType;
        }

        public string[] FileNames 
        {
            get { return fileNames; }
        }

        public bool IsValid
        {
            // Valid only with at least one file name and a file type. The parameterless
            // constructor passes nulls, so it always produces an invalid result.
            get { return FileNames != null && FileNames.Length > 0 && SelectedFileType != null; }
        }

        public FileType SelectedFileType 
        {
            get { return selectedFileType; }
        }
    }
}
