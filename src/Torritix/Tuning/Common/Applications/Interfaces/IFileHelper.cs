namespace Torritix.Tuning.Common.Applications.Interfaces
{
    /// <summary>
    /// this interface is used to handle file operation
    /// </summary>
    public interface IFileHelper
    {
        /// <summary>
        /// Determine wether the filename or path are invalid
        /// </summary>
        /// <param name="aFileName">the file's name</param>
        /// <param name="aCheck">check endwidth '\'</param>
        /// <param name="owner">The owner</param>
        /// <param name="aReturnString">out error message</param>
        /// <returns>PathValidateResult</returns>
        PathValidateResult CheckDirectoryAndFileNameInvalid(string aFileName, CheckDirectory aCheck, object owner, out string aReturnString);
    }
}
