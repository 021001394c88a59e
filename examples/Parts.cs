/*
 * Supplies the MEF exports a console host needs so that the library's support bundle and community
 * parts can compose without a window. It provides message, file-dialog, dialog and shell services,
 * one view class for the three view contracts, and subclasses of the support bundle controller and
 * of the two view models. The dialog services answer from Program.Args, so Program must set it
 * before any of them is called. The view models import their view contracts, which ConsoleView
 * satisfies. The controller imports the CompositionContainer that Program registers in itself.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Waf.Applications;
using System.Waf.Applications.Services;
using Torritix.Tuning.Common.Applications.Controllers;
using Torritix.Tuning.Common.Applications.Interfaces;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business;

namespace Torritix.Example
{
    // The caller's exports: UI services and views on the console, and the module's subclasses.

    [Export(typeof(IMessageService))]
    public class ConsoleMessageService : IMessageService
    {
        /// <summary>
        /// Messages go to standard output with a prefix: ShowWarning("x") prints "WARNING: x".
        /// </summary>
        public void ShowWarning(string aMessage) { Console.WriteLine("WARNING: " + aMessage); }

        public void ShowError(string aMessage) { Console.WriteLine("ERROR: " + aMessage); }
    }

    /// <summary>Answers the save dialog with the path from the command line.</summary>
    [Export(typeof(IFileDialogService))]
    public class FileDialogService : IFileDialogService
    {
        /// <summary>
        /// Ignores the file type and returns the first command-line argument as the chosen path, so
        /// every save dialog answers with that one file.
        /// </summary>
        public FileDialogResult ShowSaveFileDialog(FileType aFileType) { return new FileDialogResult(Program.Args[0]); }
    }

    /// <summary>Answers the case-ID dialog with the case ID from the command line.</summary>
    [Export(typeof(IDialogService))]
    public class DialogService : IDialogService
    {
        /// <summary>
        /// Drops the owner view model and forwards to the view overload, so both overloads answer
        /// the same way.
        /// </summary>
        public bool? ShowDialog(ViewModel aOwnerViewModel, ViewModel aViewModel) { return ShowDialog((IView)null, aViewModel); }

        public bool? ShowDialog(IView aOwnerView, ViewModel aViewModel)
        {
            // The cast throws InvalidCastException for any view model other than the case-ID one,
            // so this service can only answer that dialog.
            SupportBundleCaseIDViewModel lCaseID = (SupportBundleCaseIDViewModel)aViewModel;
            lCaseID.StringCaseID = Program.Args[1];
            // Runs OK in place of a user's click; the answer returned is whatever
            // WindowCloseResult holds after that command.
            lCaseID.OpenCloseDataModel.OKCommand.Execute(null);
            return lCaseID.OpenCloseDataModel.WindowCloseResult;
        }
    }

    [Export(typeof(IShellService))]
    public class ShellService : IShellService
    {
        /// <summary>
        /// The empty accessors drop every subscriber, so this shell never reports a property
        /// change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        public object ShellView { get { return null; } }

        /// <summary>
        /// Only stores what is set; nothing here displays it.
        /// </summary>
        public object ContentView { get; set; }
    }

    /// <summary>
    /// One class stands in for three view contracts; NonShared gives each import its own instance
    /// rather than one shared view.
    /// </summary>
    [Export(typeof(ISupportBundleView)), Export(typeof(ISupportBundleCaseIDWindow)), Export(typeof(ICommunityView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ConsoleView : ISupportBundleView, ISupportBundleCaseIDWindow, ICommunityView
    {
    }

    /// <summary>
    /// Exported under its own type, not the base type, which is why Program fetches it as
    /// ExampleSupportBundleController.
    /// </summary>
    [Export]
    public class ExampleSupportBundleController : SupportBundleBaseController
    {
        /// <summary>
        /// Set by ShowSupportBundle and HideSupportBundle, so IsSupportBundleVisible answers from
        /// the last of those calls; it is false until the bundle is first shown.
        /// </summary>
        private bool FVisible;

        /// <summary>
        /// The container argument can be supplied only because Program registers the container as
        /// an export of itself.
        /// </summary>
        [ImportingConstructor]
        public ExampleSupportBundleController(CompositionContainer aContainer) : base(aContainer) { }

        protected override void HelpImproveProc() { }

        protected override void ShowSupportBundle() { FVisible = true; Console.WriteLine("support bundle shown"); }

        protected override void HideSupportBundle() { FVisible = false; Console.WriteLine("support bundle closed"); }

        protected override bool IsSupportBundleVisible() { return FVisible; }

        protected override bool IsCollectUserExperience() { return false; }
    }

    /// <summary>
    /// Exported under the base view model type, the contract Program fetches it by; its
    /// ISupportBundleView import is met by ConsoleView.
    /// </summary>
    [Export(typeof(SupportBundleBaseViewModel))]
    public class ExampleSupportBundleViewModel : SupportBundleBaseViewModel
    {
        [ImportingConstructor]
        public ExampleSupportBundleViewModel(ISupportBundleView aView) : base(aView) { }

        /// <summary>
        /// The help-improve text and the support email come from TSupport; only the support web
        /// address is set in this class.
        /// </summary>
        public override string HelpImprove { get { return TSupport.HelpImprove; } }

        public override string SupportWeb { get { return "http://support.torritix.example"; } }

        public override string SupportEmail { get { return TSupport.SupportEmail; } }
    }

    /// <summary>
    /// nameof yields the contract name "SQLServer", which matches Program's lookup by
    /// TBaseCommon.DatabaseType.ToString() once DatabaseType is SQLServer; for any other database
    /// type this export would not be found.
    /// </summary>
    [Export(nameof(TBaseCommon.TDatabaseType.SQLServer), typeof(CommunityBaseViewModel))]
    public class ExampleCommunityViewModel : CommunityBaseViewModel
    {
        [ImportingConstructor]
        public ExampleCommunityViewModel(ICommunityView aView) : base(aView) { }

        public override string CommunityURL { get { return "http://community-portal.example/sql-server"; } }

        public override string OnlineHelpURL { get { return "http://community-portal.example/help"; } }

        public override string TutorialURL { get { return "http://community-portal.example/tutorial"; } }

        /// <summary>
        /// A bare file name, unlike the absolute addresses of the other three properties.
        /// </summary>
        public override string LocalURL { get { return "offline.html"; } }
    }
}
