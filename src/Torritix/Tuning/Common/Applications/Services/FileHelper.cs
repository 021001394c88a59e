/*
 * Validates a path chosen for reading or writing a file and reports the outcome as a
 * PathValidateResult plus an out message. FileHelper is exported through MEF as one shared
 * IFileHelper and keeps the CompositionContainer to fetch IShowMessageService whenever it must ask
 * the user a question. CheckDirectoryAndFileNameInvalid runs the private checks in a fixed order:
 * path shape, then folder existence and access, then file-name form, then file existence. It stops
 * at the first result other than NoErrorWarn. A write check has side effects: it may create the
 * missing folder, and it writes and deletes a probe file there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using Torritix.Tuning.Common.Applications.Interfaces;
namespace Torritix.Tuning.Common.Applications.Services
{
    /// <summary>
    /// 判断文件是否合法，并校验当前文件是否有操作权限。
    /// </summary>
    [Export(typeof(IFileHelper))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    class FileHelper:IFileHelper
    {
        /// <summary>
        /// Used to resolve IShowMessageService at the moment a Yes/No prompt is shown.
        /// </summary>
        private CompositionContainer FContainer;

        [ImportingConstructor]
        public FileHelper(CompositionContainer aContainer)
        {
            this.FContainer = aContainer;
        }

        #region IFileHelper Members
        /// <summary>
        /// 功能:校验文件是否合法。
        /// </summary>
        /// <param name="aFileName"></param>
        /// <param name="aCheck"></param>
        /// <param name="aReturnString">校验完成后返回的信息</param>
        /// <returns></returns>
        public PathValidateResult CheckDirectoryAndFileNameInvalid(string aFileName, CheckDirectory aCheck,object owner, out string aReturnString)
        {
            // Each step overwrites aReturnString, so after an early return the message belongs to
            // the step that stopped the check. On full success every step has set it to null.
            string path = null;
            PathValidateResult result = PathValidateResult.NoErrorWarn;
            result = GetPath(aFileName, out aReturnString, out path);
            if (result != PathValidateResult.NoErrorWarn)
            {
                return result;
            }
            // For writes this may ask to create a missing folder and creates it on Yes. Because it
            // runs before the file-name check, a folder can be created even when the name is then
            // rejected.
            result = DirectoryValidation(aFileName, aCheck, owner, out aReturnString);
            if (result != PathValidateResult.NoErrorWarn)
            {
                return result;
            }
            result = FileNameValidation(aFileName, out aReturnString);
            if (result == PathValidateResult.NoErrorWarn)
            {
                // A write needs an overwrite confirmation when the file exists, and a read
                // requires the file to exist. Any other CheckDirectory value skips this step and
                // keeps the file-name result.
                if (aCheck == CheckDirectory.Write)
                {
                    result = CheckFileExist(aFileName, owner, out aReturnString);
                }
                else if (aCheck == CheckDirectory.Read)
                {
                    result = CheckFileNotExist(aFileName, out aReturnString);
                }
            }
            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Cuts at the last separator, so "C:\Data\out.txt" gives aPath "C:\Data" and NoErrorWarn.
        /// Input without a separator gives a warning, an empty aPath and the PathIsinvalid message.
        /// </summary>
        private PathValidateResult GetPath(string aPathString, out string aErrMsg, out string aPath)
        {
            if (aPathString.Contains(System.IO.Path.DirectorySeparatorChar))
            {
                int lastIndex = aPathString.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                aErrMsg = null;
                aPath = aPathString.Remove(lastIndex);
                return PathValidateResult.NoErrorWarn;
            }
            else
            {
                aErrMsg = string.Format(rcString.PathIsinvalid, string.Empty);
                aPath = string.Empty;
                return PathValidateResult.WarnPopWarnWindow;
            }
        }

        /// <summary>
        /// 判断是否存在该文件
        /// </summary>
        /// <param name="aPathString"></param>
        /// <returns></returns>
        private PathValidateResult CheckFileNotExist(string aPathString, out string aErrorMessage)
        {
            // Returns ErrorPopErrorWindow with FileNameInvalid when the file is missing, and
            // NoErrorWarn when it exists. FileInfo exceptions are reported with their own text.
            try
            {
                System.IO.FileInfo file = new System.IO.FileInfo(aPathString);
                if (file.Exists == false)
                {
                    aErrorMessage = string.Format(rcString.FileNameInvalid,aPathString);
                    return PathValidateResult.ErrorPopErrorWindow;
                }
            }
            catch (Exception ex)
            {
                aErrorMessage = ex.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }

            aErrorMessage = null;

            return PathValidateResult.NoErrorWarn;

        }

        /// <summary>
        /// 判断是否存在该文件
        /// </summary>
        /// <param name="aPathString"></param>
        /// <returns></returns>
        private PathValidateResult CheckFileExist(string aPathString,object owner, out string aErrorMessage)
        {
            // A missing file passes. An existing file triggers a Yes/No warning owned by owner.
            // Answering No returns ErrorWarnDoNotPopErrorWindow with a null message. Answering Yes
            // on a read-only file returns the same result with ReadOnlyFile naming only the file
            // part.
            try
            {
                System.IO.FileInfo file = new System.IO.FileInfo(aPathString);
                if (file.Exists == true)
                {
                    string ConfirmReplace = string.Format(rcString.ReplaceFile, aPathString);
                    bool confirmResult = FContainer.GetExportedValue<IShowMessageService>().ShowYesNoWarning(owner,"Warning", ConfirmReplace);
                    if (confirmResult == false)
                    {
                        aErrorMessage = null;
                        return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                    }
                    else
                    {
                        if (file.IsReadOnly == true)
                        {
                            aErrorMessage = string.Format(rcString.ReadOnlyFile, GetFileName(aPathString));
                            return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from resolving or showing the message service,
                // becomes ErrorPopErrorWindow with the exception text.
                aErrorMessage = ex.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }

            aErrorMessage = null;

            return PathValidateResult.NoErrorWarn;

        }

        /// <summary>
        /// Tests write access by creating a randomly named file in the folder and deleting it
        /// again. An exception from either step returns false. DirectoryValidation then replaces
        /// this message with its own.
        /// </summary>
        private bool DirectoryCanWrite(string aPath, out string aErrMsg)
        {
            string FullPath = Path.GetFullPath(aPath) + Path.DirectorySeparatorChar;
            string randomFileName = FullPath + Path.GetRandomFileName();
            try
            {

                File.WriteAllText(randomFileName, randomFileName);
                File.Delete(randomFileName);
                aErrMsg = null;
                return true;
            }
            catch (Exception)
            {
                aErrMsg = rcString.CannotWriteTheDirectoryPleaseChangeOtherPath;
                return false;
            }
        }
        /// <summary>
        /// 判断文件名是否合法。
        /// </summary>
        /// <param name="aPathString"></param>
        /// <returns></returns>
        private PathValidateResult FileNameValidation(string aPathString, out string aErrMsg)
        {
            // Checks the file part in three steps. An extension must exist, so "C:\Data\report"
            // fails. The name without its extension must not be blank after trimming, so "C:\Data\
            // .txt" warns. No character of that name may appear in Path.GetInvalidFileNameChars.
            aErrMsg = null;
            #region
            char[] Invalidchars = Path.GetInvalidFileNameChars();
            try
            {
                // Path.HasExtension and Path.GetFileNameWithoutExtension throw on characters invalid
                // in a path, and that case ends in the catch below with a generic invalid-name message.
                if (Path.HasExtension(aPathString) == false)
                {
                    aErrMsg = aPathString + "\r\n The file name extension is missing.";
                    return PathValidateResult.ErrorPopErrorWindow; 
                }
                string FileName = Path.GetFileNameWithoutExtension(aPathString);
                if (string.IsNullOrEmpty(FileName.Trim()))
                {
                    aErrMsg = rcString.FileNameIsEmpty;
                    return PathValidateResult.WarnPopWarnWindow;
                }
                char[] FileChars = FileName.ToCharArray();
                // Stops at the first invalid character. The message shows the whole name without
                // its extension rather than the offending character.
                for (int i = 0; i < FileChars.Length; i++)
                {
                    for (int j = 0; j < Invalidchars.Length; j++)
                    {
                        if (FileChars[i] == Invalidchars[j])
                        {
                            aErrMsg = string.Format(rcString.FileNameFormatInvalid, FileName);
                            return PathValidateResult.ErrorPopErrorWindow;
                        }
                    }
                }
            }
            catch (Exception)
            {
                aErrMsg = GetFileName(aPathString) + "\r\n The file name is invalid";
                return PathValidateResult.ErrorPopErrorWindow;
            }
            #endregion


            return PathValidateResult.NoErrorWarn;

        }
        /// <summary>
        /// 判断当前输入的文件是否存在。
        /// </summary>
        /// <param name="aTextEditString">当前输入的文件路径。</param>
        /// <param name="aCheck">判断当前文件是否可读还是可写。</param>
        /// <returns></returns>
        private PathValidateResult DirectoryValidation(string aTextEditString, CheckDirectory aCheck,object owner, out string aErrMsg)
        {
            // Makes sure the folder exists and is usable for aCheck. For a read, a missing folder
            // is an error. For a write, the user is asked whether to create it. The folder is then
            // checked through the ACL for reads and with a probe file for writes.
            string path = "";
            try
            {
                #region

                if (string.IsNullOrEmpty(aTextEditString))
                {
                    aErrMsg = rcString.PathIsEmpty;
                    return PathValidateResult.WarnPopWarnWindow;
                }
                // Recomputes the folder part, so "C:\Data\out.txt" gives "C:\Data", which every
                // later check here uses.
                GetPath(aTextEditString, out aErrMsg, out path);
                #endregion
                if (System.IO.Directory.Exists(path) == false)
                {
                    if (aCheck == CheckDirectory.Write)
                    {
                        bool confirmResult = FContainer.GetExportedValue<IShowMessageService>().ShowYesNoQuestion(owner, "Confirm", rcString.ConfirmCreateDirectory);
                        if (confirmResult == true)
                        {
                            try
                            {
                                // CreateDirectory also creates missing parent folders. Failures
                                // such as access denied are reported with the exception text.
                                Directory.CreateDirectory(path);
                            }
                            catch (Exception ex)
                            {
                                aErrMsg = ex.Message;
                                return PathValidateResult.ErrorPopErrorWindow;
                            }
                        }
                        else
                        {
                            // A declined creation returns the same silent result and null message
                            // that CheckFileExist uses when the user declines to replace.
                            aErrMsg = null;
                            return PathValidateResult.ErrorWarnDoNotPopErrorWindow;
                        }
                    }
                    else
                    {
                        // For a read, a missing folder is reported with FileNameInvalid on the
                        // whole input, which is the same message used for a missing file.
                        aErrMsg = string.Format(rcString.FileNameInvalid, aTextEditString);
                        return PathValidateResult.ErrorPopErrorWindow;
                    }
                }
                switch (aCheck)
                {
                    case CheckDirectory.Read:
                        bool isDirectoryCanRead = DirectoryCanRead(path, out aErrMsg);
                        if (isDirectoryCanRead == false)
                        {
                            return PathValidateResult.WarnPopWarnWindow;
                        }
                        break;
                    case CheckDirectory.Write:
                        string msg = null;
                        bool isDirectoryCanWrite = DirectoryCanWrite(path, out msg);
                        if (isDirectoryCanWrite == false)
                        {
                            // The probe's message is dropped in favour of WithOutPremission naming
                            // the folder. Both read and write denials return a warning, not an
                            // error.
                            aErrMsg = string.Format(rcString.WithOutPremission, path);
                            return PathValidateResult.WarnPopWarnWindow;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                aErrMsg = ex.Message;
                return PathValidateResult.ErrorPopErrorWindow;
            }
            aErrMsg = null;
            return PathValidateResult.NoErrorWarn;
        }


        /// <summary>
        /// 判断当前输入的目录是否可读。
        /// </summary>
        /// <param name="aPath"></param>
        /// <returns></returns>
        private bool DirectoryCanRead(string aPath, out string aErrMsg)
        {
            string userName = WindowsIdentity.GetCurrent().Name;

            DirectorySecurity security = null;
            try
            {
                // If the ACL cannot be read, the folder counts as unreadable and the exception
                // text is returned.
                security = Directory.GetAccessControl(aPath);
            }
            catch (Exception ex)
            {
                aErrMsg = ex.Message;
                return false;
            }
            Queue<FileSystemRights> rightsQueue = new Queue<FileSystemRights>();

            foreach (FileSystemAccessRule rule in security.GetAccessRules(true, true, typeof(NTAccount)))
            {
                string IdentityReference = rule.IdentityReference.Value;
                if (userName == IdentityReference)
                {
                    rightsQueue.Enqueue(rule.FileSystemRights);
                }
            }
            // Rights are examined only when exactly three rules match, and then only the first
            // queued one. Any other count, including zero, returns true.
            if (rightsQueue.Count == 3)
            {
                FileSystemRights currentRight = rightsQueue.Dequeue();
                // One of the listed single values, Write or FullControl, returns true. Read,
                // ReadAndExecute, Modify and any unlisted combined value fall through to
                // WithOutPremission.
                switch (currentRight)
                {
                    case FileSystemRights.ReadData:
                    case FileSystemRights.WriteData:
                    case FileSystemRights.AppendData:
                    case FileSystemRights.ReadExtendedAttributes:
                    case FileSystemRights.WriteExtendedAttributes:
                    case FileSystemRights.ExecuteFile:
                    case FileSystemRights.DeleteSubdirectoriesAndFiles:
                    case FileSystemRights.ReadAttributes:
                    case FileSystemRights.WriteAttributes:
                    case FileSystemRights.Write:
                    case FileSystemRights.Delete:
                    case FileSystemRights.ReadPermissions:
                    case FileSystemRights.ChangePermissions:
                    case FileSystemRights.TakeOwnership:
                    case FileSystemRights.Synchronize:
                    case FileSystemRights.FullControl:
                        aErrMsg = null;
                        return true;
                    case FileSystemRights.Read:
                    case FileSystemRights.ReadAndExecute:
                    case FileSystemRights.Modify:
                    default:
                        break;
                }
            }
            else
            {
                aErrMsg = null;
                return true;
            }

            aErrMsg = string.Format(rcString.WithOutPremission, aPath);
            return false;
        }

        /// <summary>
        /// Returns the text after the last separator, so "C:\Data\out.txt" gives "out.txt". Input
        /// without a separator comes back unchanged.
        /// </summary>
        private string GetFileName(string aPathString)
        {
            if (aPathString.Contains(Path.DirectorySeparatorChar))
            {
                int lastIndex = aPathString.LastIndexOf(Path.DirectorySeparatorChar);
                return aPathString.Remove(0, lastIndex+1);
            }
            return aPathString;
        } 
        #endregion



    }//End of FileHelper.
}//End of Torritix.Tuning.Common.Applications.Services
