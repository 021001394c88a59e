/*
 * Runs the library end to end from the command line. It checks for eight arguments, composes the
 * library and example assemblies into one container, drives the support bundle's send and save
 * commands, and then opens the community page. Arguments reach the example services through the
 * static Args field. The database type must be set before the community view model is looked up by
 * name. Mail written by the send is found by comparing the outbox folders before and after it.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Mapi;
using Torritix.Tuning.Common.Applications.Controllers;
using Torritix.Tuning.Common.Applications.ViewModels;
using Torritix.Tuning.Common.Business;

namespace Torritix.Example
{
    /// <summary>
    /// Composes the library as a client does and runs the support bundle and the community page.
    /// Arguments: save path, case ID, company, contact, phone, email, description, problem details.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Read by the file-dialog and case-ID dialog services; it is assigned before composition,
        /// so it is filled before any of them runs.
        /// </summary>
        public static string[] Args;

        public static int Main(string[] aArgs)
        {
            // Exactly eight arguments are required because the services and the assignments below
            // index up to aArgs[7]; any other count prints the usage and exits with code 2.
            if (aArgs.Length != 8)
            {
                Console.WriteLine("usage: Example.exe <save.zip> <case ID> <company> <contact> <phone> <email> <description> <problem details>");
                return 2;
            }
            Args = aArgs;
            // Also selects the community view model, because its contract name is this value's
            // name.
            TBaseCommon.DatabaseType = TBaseCommon.TDatabaseType.SQLServer;
            CompositionContainer lContainer = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(TBaseCommon).Assembly), new AssemblyCatalog(typeof(Program).Assembly)));
            // Registers the container as its own export so the controller's importing constructor
            // can receive it.
            lContainer.ComposeExportedValue(lContainer);

            ExampleSupportBundleController lSupport = lContainer.GetExportedValue<ExampleSupportBundleController>();
            lSupport.Initialize();
            lSupport.Run();
            // Because the export declares no creation policy, the container shares one instance,
            // so the fields set here are on the same object other default imports of this type
            // receive.
            SupportBundleBaseViewModel lBundle = lContainer.GetExportedValue<SupportBundleBaseViewModel>();
            lBundle.StringCompany = aArgs[2];
            lBundle.StringContact = aArgs[3];
            lBundle.StringPhone = aArgs[4];
            lBundle.StringEmail = aArgs[5];
            lBundle.StringDescription = aArgs[6];
            lBundle.StringProblemDetails = aArgs[7];

            Console.WriteLine("== Send to support");
            string[] lBefore = Outbox();
            lBundle.SendToSupportCommand.Execute(null);
            // Folders present now but not before the send are the mails it wrote: before {A},
            // after {A, B} gives {B}.
            string[] lSent = Outbox().Except(lBefore).ToArray();
            if (lSent.Length == 0)
                Console.WriteLine("nothing sent");
            foreach (string lFolder in lSent)
            {
                Console.WriteLine("mail written to " + lFolder);
                Console.WriteLine(File.ReadAllText(Path.Combine(lFolder, "message.txt")));
                foreach (string lFile in Directory.GetFiles(lFolder))
                    Console.WriteLine("  " + Path.GetFileName(lFile));
            }

            Console.WriteLine("== Save and close");
            // Removes any earlier file at the save path, so the archive listed below is the one
            // this save writes; File.Delete does nothing when no file is there.
            File.Delete(aArgs[0]);
            lBundle.SaveAndCloseCommand.Execute(null);
            Console.WriteLine("entries of " + aArgs[0] + ":");
            using (ZipArchive lZip = ZipFile.OpenRead(aArgs[0]))
                foreach (ZipArchiveEntry lEntry in lZip.Entries)
                    Console.WriteLine("  " + lEntry.FullName + " (" + lEntry.Length + " bytes)");

            Console.WriteLine("== Community");
            CommunityBaseController lCommunity = lContainer.GetExportedValue<CommunityBaseController>();
            lCommunity.Initialize();
            // Looked up by contract name, here "SQLServer", which selects
            // ExampleCommunityViewModel.
            CommunityBaseViewModel lPage = lContainer.GetExportedValue<CommunityBaseViewModel>(TBaseCommon.DatabaseType.ToString());
            lPage.CommandCommunity.Execute(null);
            Console.WriteLine("community page: " + lPage.CurrentURL);
            return 0;
        }

        private static string[] Outbox()
        {
            // A missing outbox folder means no mail has been written yet, so an empty array keeps
            // the comparison above working.
            return Directory.Exists(SimpleMapi.OutboxFolder) ? Directory.GetDirectories(SimpleMapi.OutboxFolder) : new string[0];
        }
    }
}
