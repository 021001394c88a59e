using System;
using System.Collections.Generic;
using System.IO;
using Torritix.Tuning.Common.Business.DebugLog;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// The client's trace log: each call appends a dated line to the log file in the log folder.
    /// </summary>
    public static class TBaseLogMessage
    {
        private const string C_LogFileName = "TraceLog.txt";
        private static readonly object FLock = new object();
        private static readonly List<string> FLogFileNames = new List<string>();

        /// <summary>
        /// Opens the support bundle; the support bundle controller sets it.
        /// </summary>
        public static Action OnOpenSupport { get; set; }

        /// <summary>
        /// Tells whether the support bundle shows; the support bundle controller sets it.
        /// </summary>
        public static Func<bool> IsSupportBundleON { get; set; }

        public static void EnterMethod(LogCategory aCategory, string aMethod)
        {
            Write(aCategory, "Enter " + aMethod);
        }

        public static void ExitMethod(LogCategory aCategory, string aMethod)
        {
            Write(aCategory, "Exit " + aMethod);
        }

        public static void SendLog(LogCategory aCategory, string aText)
        {
            Write(aCategory, aText);
        }

        public static void SendError(LogCategory aCategory, string aText)
        {
            Write(aCategory, "Error: " + aText);
        }

        public static void SendException(LogCategory aCategory, Exception aException)
        {
            Write(aCategory, "Exception: " + aException);
        }

        /// <summary>
        /// The full names of the log files written
        /// </summary>
        public static List<string> GetLogFileNames()
        {
            lock (FLock)
                return new List<string>(FLogFileNames);
        }

        /// <summary>
        /// Writes the log so far into the file given, for the support bundle
        /// </summary>
        public static void WriteSupportInfo(string aFileName)
        {
            lock (FLock)
            {
                string lLogFile = TBaseCommon.GetLogDirectory() + C_LogFileName;
                if (File.Exists(lLogFile))
                    File.Copy(lLogFile, aFileName, true);
                else
                    File.WriteAllText(aFileName, string.Empty);
            }
        }

        private static void Write(LogCategory aCategory, string aText)
        {
            lock (FLock)
            {
                string lFolder = TBaseCommon.GetLogDirectory();
                Directory.CreateDirectory(lFolder);
                File.AppendAllText(lFolder + C_LogFileName,
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + aCategory + "] " + aText + Environment.NewLine);
                if (!FLogFileNames.Contains(lFolder + C_LogFileName))
                    FLogFileNames.Add(lFolder + C_LogFileName);
            }
        }
    }
}
