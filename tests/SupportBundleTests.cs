/*
 * Runs the support bundle controller and view model end to end, with caller parts for the views,
 * the bundle's visibility and the UI services. The constructor composes them, deletes leftover
 * support files, then calls Initialize and Run, so each test starts with the bundle shown and the
 * system information filled. Sending goes through SimpleMapi's outbox folder, which the tests
 * snapshot before and compare after. Saving writes a zip where the file dialog points. Dispose
 * removes the support files, this test's mails and the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using Mapi;
using Torritix.Tuning.Common.Applications.Controllers;
using Torritix.Tuning.Common.Applications.Interfaces;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business;
using Xunit;

namespace Torritix.Tests
{
    public class SupportBundleTests : IDisposable
    {
        /// <summary>
        /// One part exports both view interfaces.
        /// </summary>
        [Export(typeof(ISupportBundleView)), Export(typeof(ISupportBundleCaseIDWindow))]
        public class Views : ISupportBundleView, ISupportBundleCaseIDWindow { }

        /// <summary>
        /// Gives the base view model the help text and support address from TSupport and a fixed
        /// support site.
        /// </summary>
        [Export(typeof(SupportBundleBaseViewModel))]
        public class BundleViewModel : SupportBundleBaseViewModel
        {
            [ImportingConstructor]
            public BundleViewModel(ISupportBundleView aView) : base(aView) { }
            public override string HelpImprove { get { return TSupport.HelpImprove; } }
            public override string SupportWeb { get { return "http://support.example"; } }
            public override string SupportEmail { get { return TSupport.SupportEmail; } }
        }

        [Export]
        public class Bundle : SupportBundleBaseController
        {
            /// <summary>
            /// Whether the bundle window counts as shown: the show and hide overrides set it, and
            /// IsSupportBundleVisible reads it.
            /// </summary>
            public bool Visible;
            [ImportingConstructor]
            public Bundle(CompositionContainer aContainer) : base(aContainer) { }
            protected override void HelpImproveProc() { }
            protected override void ShowSupportBundle() { Visible = true; }
            protected override void HideSupportBundle() { Visible = false; }
            protected override bool IsSupportBundleVisible() { return Visible; }
            protected override bool IsCollectUserExperience() { return false; }
        }

        /// <summary>The caller's UI services; the case-ID dialog answers CaseID, or is cancelled without one.</summary>
        [Export(typeof(IMessageService)), Export(typeof(IFileDialogService)), Export(typeof(IDialogService)), Export(typeof(IShellService))]
        public class Services : IMessageService, IFileDialogService, IDialogService, IShellService
        {
            /// <summary>
            /// Warnings and errors are recorded instead of shown, and the tests count them.
            /// </summary>
            public readonly List<string> Warnings = new List<string>(), Errors = new List<string>();
            /// <summary>
            /// A null SavePath makes the save dialog return an empty result, and a null CaseID
            /// cancels the case-ID dialog.
            /// </summary>
            public string SavePath, CaseID;
            public int Dialogs;
            public void ShowWarning(string aMessage) { Warnings.Add(aMessage); }
            public void ShowError(string aMessage) { Errors.Add(aMessage); }
            public FileDialogResult ShowSaveFileDialog(FileType aFileType) { return SavePath == null ? new FileDialogResult() : new FileDialogResult(SavePath); }
            public bool? ShowDialog(ViewModel aOwner, ViewModel aViewModel) { return ShowDialog((IView)null, aViewModel); }
            public bool? ShowDialog(IView aOwner, ViewModel aViewModel)
            {
                Dialogs++;
                // The cast assumes every dialog shown is the case-ID view model.
                var lDialog = (SupportBundleCaseIDViewModel)aViewModel;
                if (CaseID == null)
                    lDialog.OpenCloseDataModel.WindowCloseResult = false;
                else
                {
                    lDialog.StringCaseID = CaseID;
                    // Goes through OK so the view model's own check decides; the value returned is
                    // whatever OK left.
                    lDialog.OpenCloseDataModel.OKCommand.Execute(null);
                }
                return lDialog.OpenCloseDataModel.WindowCloseResult;
            }
            public object ShellView { get { return null; } }
            public object ContentView { get; set; }
            /// <summary>
            /// Empty accessors: handlers are accepted and never called.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
        }

        /// <summary>
        /// Support file names are appended to this string with no separator, as at each use below.
        /// </summary>
        readonly string FLogDir = TBaseCommon.GetLogDirectory();
        readonly string FFolder = Path.Combine(Path.GetTempPath(), "bundle-" + Guid.NewGuid().ToString("N"));
        readonly string[] FSupportFiles = { "-SupportInformation", "TLogMessage.txt" };
        /// <summary>
        /// Mail folders present before the test, so Sent can leave them out.
        /// </summary>
        readonly string[] FOutbox = Outbox();
        /// <summary>
        /// A unique company marks this test's mails among others in the shared outbox.
        /// </summary>
        readonly string FCompany = "Acme " + Guid.NewGuid().ToString("N");
        readonly Bundle FBundle;
        readonly SupportBundleBaseViewModel FViewModel;
        readonly Services FServices;

        public SupportBundleTests()
        {
            CompositionContainer lContainer = Composition.Create(typeof(Views), typeof(BundleViewModel), typeof(Bundle), typeof(Services));
            FBundle = lContainer.GetExportedValue<Bundle>();
            FViewModel = lContainer.GetExportedValue<SupportBundleBaseViewModel>();
            FServices = (Services)lContainer.GetExportedValue<IMessageService>();
            // Removes leftovers before Initialize and Run, so a later check that a file is absent
            // is not fooled by an earlier run.
            DeleteSupportFiles();
            Directory.CreateDirectory(FFolder);
            FBundle.Initialize();
            FBundle.Run();
        }

        [Fact]
        public void InitializeFillsTheSystemInformationAndRunShowsTheBundleWithTheTraceLogFiles()
        {
            string lInfo = FViewModel.StringSystemInformation;
            // The system information lists the library version, the machine name and the
            // environment variables.
            Assert.Contains("Torritix.Tuning.Common.dll " + typeof(TSupport).Assembly.GetName().Version, lInfo);
            Assert.Contains("──System Information──", lInfo);
            Assert.Contains(Environment.MachineName, lInfo);
            Assert.Contains("Environment Variables", lInfo);
            Assert.Contains("PATH=" + Environment.GetEnvironmentVariable("PATH"), lInfo);
            Assert.False(string.IsNullOrEmpty(FViewModel.StringInstruction));
            Assert.Equal(TSupport.HelpImprove, FViewModel.HelpImproveHyperlink);

            Assert.True(FBundle.Visible);
            Assert.True(TBaseLogMessage.IsSupportBundleON());
            List<string> lLogs = TBaseLogMessage.GetLogFileNames();
            Assert.NotEmpty(lLogs);
            // Each support file and each log file appears by full path in the trace log file list.
            foreach (string lFile in FSupportFiles.Select(f => FLogDir + f).Concat(lLogs))
                Assert.Contains(lFile, FViewModel.StringTraceLogFiles);

            // Close hides the bundle, and the static OnOpenSupport shows it again.
            FViewModel.CloseCommand.Execute(null);
            Assert.False(FBundle.Visible);
            TBaseLogMessage.OnOpenSupport();
            Assert.True(FBundle.Visible);
        }

        [Fact]
        public void SendToSupportMailsTheZipWithTheCaseID()
        {
            Fill();
            FServices.CaseID = "4711";
            // With every field filled and case ID 4711, one mail reaches the outbox. It holds a
            // message.txt addressed to support, with the case ID in its subject, and a single zip.
            FViewModel.SendToSupportCommand.Execute(null);

            Assert.Empty(FServices.Errors);
            string lMail = Assert.Single(Sent());
            string lText = File.ReadAllText(Path.Combine(lMail, "message.txt"));
            Assert.Contains("To: " + TSupport.SupportEmail, lText);
            Assert.Contains("Subject: Support bundle Case ID: 4711", lText);
            AssertBundle(Assert.Single(Directory.GetFiles(lMail, "*.zip")));
            // The zip is not left behind in the log folder.
            Assert.Empty(Directory.GetFiles(FLogDir, "*.zip"));
        }

        [Fact]
        public void SendToSupportSendsNothingWithABlankFieldOrACancelledCaseID()
        {
            FViewModel.StringCompany = "Acme";
            // With only Company filled, one warning names each blank field, and no case-ID dialog
            // opens.
            FViewModel.SendToSupportCommand.Execute(null);
            string lWarning = Assert.Single(FServices.Warnings);
            foreach (string lField in new[] { "Contact", "Phone", "Email", "Problem Description", "Problem Details" })
                Assert.Contains(lField, lWarning);
            Assert.DoesNotContain("Company", lWarning);
            Assert.Equal(0, FServices.Dialogs);

            Fill();
            // With all fields filled but CaseID null, the dialog opens once and is cancelled;
            // nothing is sent, warned or reported.
            FViewModel.SendToSupportCommand.Execute(null);
            Assert.Equal(1, FServices.Dialogs);
            Assert.Single(FServices.Warnings);
            Assert.Empty(FServices.Errors);
            Assert.Empty(Sent());
        }

        [Fact]
        public void SaveAndCloseWritesTheBundleWhereTheUserPicksAndHidesIt()
        {
            FServices.SavePath = Path.Combine(FFolder, "bundle.zip");
            FViewModel.SaveAndCloseCommand.Execute(null);

            Assert.Empty(FServices.Errors);
            AssertBundle(FServices.SavePath);
            // Saving also hides the bundle.
            Assert.False(FBundle.Visible);
        }

        [Fact]
        public void SaveAndCloseKeepsTheBundleWhenCancelledAndReportsAnError()
        {
            // A null SavePath cancels the save: the bundle stays shown and no support information
            // file is left in the log folder.
            FViewModel.SaveAndCloseCommand.Execute(null);
            Assert.True(FBundle.Visible);
            Assert.False(File.Exists(FLogDir + FSupportFiles[0]));

            FServices.SavePath = Path.Combine(FFolder, "missing", "bundle.zip");
            // With a folder that does not exist: one error, the bundle stays shown, and no file is
            // written.
            FViewModel.SaveAndCloseCommand.Execute(null);
            Assert.Single(FServices.Errors);
            Assert.True(FBundle.Visible);
            Assert.False(File.Exists(FServices.SavePath));
        }

        void Fill()
        {
            FViewModel.StringCompany = FCompany;
            FViewModel.StringContact = "Ann";
            FViewModel.StringPhone = "555";
            FViewModel.StringEmail = "ann@acme.example";
            FViewModel.StringDescription = "Slow";
            FViewModel.StringProblemDetails = "Plan";
        }

        /// <summary>The zip holds the support text, the log so far and the log files.</summary>
        static void AssertBundle(string aZip)
        {
            using (ZipArchive lZip = ZipFile.OpenRead(aZip))
            {
                // Entries are named by bare file name, not full path.
                Assert.Contains("──System Information──", Read(lZip, "-SupportInformation"));
                Assert.Contains("Start Sending and Saving Info", Read(lZip, "TLogMessage.txt"));
                foreach (string lLog in TBaseLogMessage.GetLogFileNames())
                    Assert.NotNull(lZip.GetEntry(Path.GetFileName(lLog)));
            }
        }

        static string Read(ZipArchive aZip, string aName)
        {
            using (StreamReader lReader = new StreamReader(aZip.GetEntry(aName).Open()))
                return lReader.ReadToEnd();
        }

        /// <summary>The new mails of this test (other test runs may share the outbox)</summary>
        IEnumerable<string> Sent()
        {
            // Keeps new folders whose message.txt carries this test's company line.
            return Outbox().Except(FOutbox).Where(m => File.Exists(Path.Combine(m, "message.txt"))
                && File.ReadAllText(Path.Combine(m, "message.txt")).Contains("Company: " + FCompany));
        }

        static string[] Outbox()
        {
            // No outbox folder yet means no mails.
            return Directory.Exists(SimpleMapi.OutboxFolder) ? Directory.GetDirectories(SimpleMapi.OutboxFolder) : new string[0];
        }

        void DeleteSupportFiles()
        {
            foreach (string lFile in FSupportFiles)
                File.Delete(FLogDir + lFile);
        }

        public void Dispose()
        {
            DeleteSupportFiles();
            // Only this test's mails are deleted; others in the outbox stay.
            foreach (string lMail in Sent().ToList())
                Directory.Delete(lMail, true);
            Directory.Delete(FFolder, true);
        }
    }
}
