/*
 * Stand-in for the WPF Application Framework (System.Waf.Applications.Services), which no package
 * registry serves: the message and file dialog services that the caller hands in, with the members
 * the library calls.
 */
namespace System.Waf.Applications.Services
{
    public class FileType
    {
        public FileType(string aDescription, string aFileExtension)
        {
            Description = aDescription;
            FileExtension = aFileExtension;
        }

        public string Description { get; private set; }

        public string FileExtension { get; private set; }
    }

    public interface IMessageService
    {
        void ShowWarning(string aMessage);

        void ShowError(string aMessage);
    }

    public interface IFileDialogService
    {
        FileDialogResult ShowSaveFileDialog(FileType aFileType);
    }

    /// <summary>The file the user chose; without one (the dialog was cancelled) it is not valid.</summary>
    public class FileDialogResult
    {
        public FileDialogResult()
            : this(null)
        {
        }

        public FileDialogResult(string aFileName)
        {
            FileName = aFileName;
        }

        public string FileName { get; private set; }

        public bool IsValid
        {
            get { return FileName != null; }
        }
    }
}
