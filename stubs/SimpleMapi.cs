/*
 * Stand-in for the user's Windows mail client reached through Simple MAPI, a host this machine
 * lacks. SendMail writes the message into the outbox folder instead: one folder a message holding
 * message.txt (recipient, subject and body) and a copy of the attachment.
 */
using System;
using System.IO;
using System.Threading;

namespace Mapi
{
    public static class SimpleMapi
    {
        private static int FSent;

        /// <summary>The outbox: torritix-outbox in the system's temporary folder.</summary>
        public static string OutboxFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "torritix-outbox"); }
        }

        /// <summary>Writes the message into the outbox and answers the folder it wrote.</summary>
        public static string SendMail(string aRecipient, string aSubject, string aBody, string aAttachment)
        {
            string lFolder = Path.Combine(OutboxFolder,
                DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Interlocked.Increment(ref FSent));
            Directory.CreateDirectory(lFolder);
            File.WriteAllText(Path.Combine(lFolder, "message.txt"),
                "To: " + aRecipient + Environment.NewLine + "Subject: " + aSubject + Environment.NewLine + Environment.NewLine + aBody);
            if (!string.IsNullOrEmpty(aAttachment))
                File.Copy(aAttachment, Path.Combine(lFolder, Path.GetFileName(aAttachment)));
            return lFolder;
        }
    }
}
