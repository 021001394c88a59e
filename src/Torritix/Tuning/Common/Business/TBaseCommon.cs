using System;
using System.IO;
using System.Net.NetworkInformation;
using Microsoft.Win32;

namespace Torritix.Tuning.Common.Business
{
    /// <summary>
    /// What the client's parts share: the database it is started for, its modules and its folders.
    /// </summary>
    public static class TBaseCommon
    {
        private const string C_VendorKey = @"Software\Torritix\Tuning";
        private const string C_ApplicationPathValue = "ApplicationPath";
        private const string C_DefaultURL = "http://community-portal.example";

        /// <summary>
        /// The kinds of database the client tunes
        /// </summary>
        public enum TDatabaseType
        {
            Oracle,
            SQLServer
        }

        /// <summary>
        /// The client's modules
        /// </summary>
        public enum ProductModule
        {
            OptimizeIndexes,
            AnalyzeImpact,
            SQLRewrite,
            PlanControl
        }

        /// <summary>
        /// Gets or sets the kind of database the client is started for; the caller sets it at start-up.
        /// </summary>
        public static TDatabaseType DatabaseType { get; set; }

        public static string GetDefaultURL()
        {
            return C_DefaultURL;
        }

        public static bool ConnectedToInternet()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// The folder the library runs from, ending in a separator
        /// </summary>
        public static string GetHomeFolder()
        {
            return WithSeparator(Path.GetDirectoryName(typeof(TBaseCommon).Assembly.Location));
        }

        /// <summary>
        /// The client's data path stored in the current user's registry; empty when not set
        /// </summary>
        public static string GetApplicationPathFromRegedit()
        {
            using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(C_VendorKey))
            {
                string lPath = lKey == null ? null : lKey.GetValue(C_ApplicationPathValue) as string;
                return string.IsNullOrEmpty(lPath) ? string.Empty : WithSeparator(lPath);
            }
        }

        /// <summary>
        /// The client's folder in the user's application data, created when missing
        /// </summary>
        public static string GetApplicationData()
        {
            string lFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Torritix", "Tuning");
            Directory.CreateDirectory(lFolder);
            return WithSeparator(lFolder);
        }

        /// <summary>
        /// The client's log folder, under the application data folder
        /// </summary>
        public static string GetLogDirectory()
        {
            return GetApplicationData() + "Log" + Path.DirectorySeparatorChar;
        }

        private static string WithSeparator(string aFolder)
        {
            return aFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? aFolder : aFolder + Path.DirectorySeparatorChar;
        }
    }
}
