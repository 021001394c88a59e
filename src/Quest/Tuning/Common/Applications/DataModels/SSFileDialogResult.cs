/*
 * Holds the file names and file type chosen in a file dialog, with IsValid telling whether the
 * result can be used.
 */
using System.Waf.Applications.Services;

namespace Quest.Tuning.Common.Applications.DataModels
{
    public class SSFileDialogResult
    {
        private readonly string[] fileNames;
        private readonly FileType selectedFileType;

        public SSFileDialogResult() : this(null, null) { }

        public SSFileDialogResult(string[] fileNames, FileType selectedFileType)
        {
            this.fileNames = fileNames;
            this.selectedFileType = selectedFileType;
        }

        public string[] FileNames
        {
            get
            {
                return fileNames;
            }
        }

        /// <summary>
        /// True only with a non-null, non-empty name array and a selected type; the parameterless
        /// constructor passes null for both, so it always gives false.
        /// </summary>
        public bool IsValid
        {
            get { return (this.FileNames != null) && (this.FileNames.Length > 0) && (this.SelectedFileType != null); }
        }

        public FileType SelectedFileType
        {
            get
            {
                return selectedFileType;
            }
        }

    }
}
