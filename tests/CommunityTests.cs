/*
 * Tests the community browser's controller and view model, composed through MEF from a test view
 * and a view model exported under "SQLServer". They cover the default page and the Go command, the
 * link history and browser-status callbacks, and the portal commands online and offline. They also
 * check that the history saved to linksHistory.xml is reloaded, first from the folder named in the
 * registry and otherwise from application data, and that a corrupt file is logged. The registry
 * value, the application-data file and the trace log are shared by every test, so Dispose clears
 * the value, the file and the temporary folder after each test.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Microsoft.Win32;
using Torritix.Tuning.Common.Applications.Controllers;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business;
using Xunit;

namespace Torritix.Tests
{
    public class CommunityTests : IDisposable
    {
        const string C_Key = @"Software\Torritix\Tuning";
        /// <summary>
        /// A fresh folder for each test instance, so parallel or repeated runs never share it.
        /// </summary>
        readonly string FFolder = Path.Combine(Path.GetTempPath(), "community-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The history file used when no registry path is set; Dispose deletes it so no test loads
        /// another test's links.
        /// </summary>
        readonly string FAppDataHistory = TBaseCommon.GetApplicationData() + "linksHistory.xml";

        [Export(typeof(ICommunityView))]
        public class CommunityView : ICommunityView { }

        /// <summary>
        /// The contract name matches the one Start asks for after setting the database type to
        /// SQLServer.
        /// </summary>
        [Export("SQLServer", typeof(CommunityBaseViewModel))]
        public class CommunityViewModel : CommunityBaseViewModel
        {
            [ImportingConstructor]
            public CommunityViewModel(ICommunityView aView) : base(aView) { }
            public override string CommunityURL { get { return "http://community.example/sqlserver"; } }
            public override string OnlineHelpURL { get { return "http://help.example"; } }
            public override string TutorialURL { get { return "http://tutorial.example"; } }
            public override string LocalURL { get { return "offline.html"; } }
        }

        static CommunityBaseController Start(out CommunityBaseViewModel aViewModel, string aURL = "")
        {
            TBaseCommon.DatabaseType = TBaseCommon.TDatabaseType.SQLServer;
            CompositionContainer lContainer = Composition.Create(typeof(CommunityView), typeof(CommunityViewModel));
            CommunityBaseController lController = lContainer.GetExportedValue<CommunityBaseController>();
            aViewModel = lContainer.GetExportedValue<CommunityBaseViewModel>("SQLServer");
            aViewModel.CurrentURL = aURL;
            lController.Initialize();
            return lController;
        }

        [Fact]
        public void InitializeOpensTheDefaultPageAndTheBrowserFollowsTheUser()
        {
            CommunityBaseViewModel lViewModel;
            CommunityBaseController lController = Start(out lViewModel);
            var lStates = new List<bool>();
            // The callback is set after Initialize, so only the two IsNavigating changes below are
            // recorded: true, then false.
            lController.FOnBrowserStatusChangedAction = s => lStates.Add(s);

            Assert.Equal(TBaseCommon.GetDefaultURL(), lViewModel.CurrentURL);
            Assert.Equal(lViewModel.CurrentURL, lViewModel.EditorURL);
            Assert.False(lViewModel.CommandGo.CanExecute("  "));
            lViewModel.CommandGo.Execute("http://typed.example");
            Assert.Equal("http://typed.example", lViewModel.CurrentURL);
            Assert.Equal("http://typed.example", lViewModel.EditorURL);
            // Completing the same page twice must still leave its URL in the history exactly once.
            lViewModel.DocumentLoadCompleted.Execute(null);
            lViewModel.DocumentLoadCompleted.Execute(null);
            Assert.Single(lViewModel.HistoryURLList, "http://typed.example");
            lViewModel.IsNavigating = true;
            lViewModel.IsNavigating = false;
            Assert.Equal(new[] { true, false }, lStates);
        }

        [Fact]
        public void PortalCommandsGoOnlineWhenConnectedElseToTheLocalPage()
        {
            CommunityBaseViewModel lViewModel;
            Start(out lViewModel);
            string lOffline = Path.Combine(Path.GetDirectoryName(typeof(TBaseCommon).Assembly.Location), "offline.html");
            // The expected page depends on this machine's connection, read the same way the
            // commands read it.
            bool lConnected = TBaseCommon.ConnectedToInternet();

            lViewModel.CommandCommunity.Execute(null);
            Assert.Equal(lConnected ? lViewModel.CommunityURL : lOffline, lViewModel.CurrentURL);
            // The URL is cleared between commands so each assertion sees only the last command's
            // page.
            lViewModel.CurrentURL = "";
            lViewModel.CommandToadWorld.Execute(null);
            Assert.Equal(lConnected ? "http://community-portal.example" : lOffline, lViewModel.CurrentURL);
            lViewModel.CurrentURL = "";
            lViewModel.CommandOffline.Execute(null);
            Assert.Equal(lOffline, lViewModel.CurrentURL);
        }

        [Fact]
        public void SavedHistoryLoadsInTheNextControllerFromTheRegistryPathElseApplicationData()
        {
            Directory.CreateDirectory(FFolder);
            // ApplicationPath names the folder the history is saved to and loaded from first.
            using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(C_Key))
                lKey.SetValue("ApplicationPath", FFolder);
            SaveAndReload(Path.Combine(FFolder, "linksHistory.xml"));
            // With the value gone, the second round must use the application-data file instead.
            DeleteRegistryValue();
            SaveAndReload(FAppDataHistory);
        }

        static void SaveAndReload(string aFile)
        {
            CommunityBaseViewModel lViewModel;
            CommunityBaseController lController = Start(out lViewModel);
            // Cleared first because Start may already have loaded links saved by an earlier round.
            lViewModel.HistoryURLList.Clear();
            lViewModel.HistoryURLList.Add("http://a.example");
            lViewModel.HistoryURLList.Add("http://b.example");
            lController.SaveLinksXML();
            Assert.True(File.Exists(aFile));

            // A new container and controller must read back both links, in order, from the saved
            // file.
            Start(out lViewModel, "http://kept.example");
            Assert.Equal(new[] { "http://a.example", "http://b.example" }, lViewModel.HistoryURLList);
            Assert.Equal("http://kept.example", lViewModel.CurrentURL);
        }

        [Fact]
        public void ACorruptHistoryIsLoggedAndLoadsNothing()
        {
            string lLog = TBaseCommon.GetLogDirectory() + "TraceLog.txt";
            // Only log text written after this point is searched, so entries from earlier runs
            // cannot satisfy the check.
            int lBefore = File.Exists(lLog) ? File.ReadAllText(lLog).Length : 0;
            // The XML is cut off with its elements unclosed, so it cannot be parsed.
            File.WriteAllText(FAppDataHistory, "<Items><Links><Link>http://a.example");

            CommunityBaseViewModel lViewModel;
            Start(out lViewModel);
            Assert.Empty(lViewModel.HistoryURLList);
            Assert.Contains("Unable write to load link history " + FAppDataHistory, File.ReadAllText(lLog).Substring(lBefore));
        }

        static void DeleteRegistryValue()
        {
            using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(C_Key, true))
                if (lKey != null)
                    lKey.DeleteValue("ApplicationPath", false);
        }

        public void Dispose()
        {
            DeleteRegistryValue();
            File.Delete(FAppDataHistory);
            if (Directory.Exists(FFolder))
                Directory.Delete(FFolder, true);
        }
    }
}
