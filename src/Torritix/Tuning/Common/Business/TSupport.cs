using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Mapi;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// What the support bundle collects and how it reaches support.
    /// </summary>
    public static class TSupport
    {
        public const string SupportEmail = "support@torritix.example";
        public const string HelpImprove = "http://community-portal.example/help-improve";

        private static readonly Dictionary<string, Action<string>> FSupportInfoHandlers = new Dictionary<string, Action<string>>();

        /// <summary>
        /// Registers a handler that writes the support file of the name given; a later handler for
        /// the same name takes its place.
        /// </summary>
        public static void AddSupportInfoHandler(Action<string> aHandler, string aFileName)
        {
            lock (FSupportInfoHandlers)
                FSupportInfoHandlers[aFileName] = aHandler;
        }

        /// <summary>
        /// Each handler writes its file into the folder
        /// </summary>
        public static void RunSupportInfoHandlers(string aFolder)
        {
            foreach (KeyValuePair<string, Action<string>> lHandler in SupportInfoHandlers())
                lHandler.Value(Path.Combine(aFolder, lHandler.Key));
        }

        public static List<string> GetSupportInfoFileNames()
        {
            return SupportInfoHandlers().Select(h => h.Key).ToList();
        }

        /// <summary>
        /// Zips the files of the folder, leaving out the zip itself when it lies there
        /// </summary>
        public static bool ZipFolderToFile(string aFolder, string aZipFile, ref string aErrMsg)
        {
            try
            {
                string lZipFile = Path.GetFullPath(aZipFile);
                using (ZipArchive lZip = ZipFile.Open(lZipFile, ZipArchiveMode.Create))
                {
                    foreach (string lFile in Directory.GetFiles(aFolder))
                        if (Path.GetFullPath(lFile) != lZipFile)
                            lZip.CreateEntryFromFile(lFile, Path.GetFileName(lFile));
                }
                return true;
            }
            catch (Exception ex)
            {
                aErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Hands the mail to support, with the attachment, to the user's mail client
        /// </summary>
        public static bool SendEmailMapi(string aCaseID, string aBody, string aAttachment, ref string aErrMsg)
        {
            try
            {
                SimpleMapi.SendMail(SupportEmail, "Support bundle " + aCaseID, aBody, aAttachment);
                return true;
            }
            catch (Exception ex)
            {
                aErrMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// The assemblies in the working folder with their versions
        /// </summary>
        public static string GetWorkingDirAssemblyInfo()
        {
            StringBuilder lInfo = new StringBuilder();
            string lFolder = TBaseCommon.GetHomeFolder();
            foreach (string lFile in Directory.GetFiles(lFolder, "*.dll").Concat(Directory.GetFiles(lFolder, "*.exe")).OrderBy(f => f))
            {
                try
                {
                    lInfo.AppendLine(Path.GetFileName(lFile) + " " + AssemblyName.GetAssemblyName(lFile).Version);
                }
                catch (BadImageFormatException)
                {
                    // not an assembly
                }
            }
            return lInfo.ToString();
        }

        public static string GetMachineInfo()
        {
            StringBuilder lInfo = new StringBuilder();
            lInfo.AppendLine("Machine name: " + Environment.MachineName);
            lInfo.AppendLine("Operating system: " + Environment.OSVersion + (Environment.Is64BitOperatingSystem ? " (64 Bit)" : " (32 Bit)"));
            lInfo.AppendLine("Processors: " + Environment.ProcessorCount);
            lInfo.AppendLine("Runtime: " + Environment.Version + (Environment.Is64BitProcess ? " (64 Bit)" : " (32 Bit)"));
            return lInfo.ToString();
        }

        public static string GetEnvirVarsInfo()
        {
            StringBuilder lInfo = new StringBuilder();
            foreach (DictionaryEntry lVariable in Environment.GetEnvironmentVariables().Cast<DictionaryEntry>().OrderBy(v => (string)v.Key))
                lInfo.AppendLine(lVariable.Key + "=" + lVariable.Value);
            return lInfo.ToString();
        }

        private static List<KeyValuePair<string, Action<string>>> SupportInfoHandlers()
        {
            lock (FSupportInfoHandlers)
                return FSupportInfoHandlers.ToList();
        }
    }
}
