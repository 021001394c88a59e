/*
 * Checks IFileHelper.CheckDirectoryAndFileNameInvalid against a real temporary folder, with a
 * message service that records each yes/no question and answers from its Yes field. Each test gets
 * a fresh folder, created in the constructor and deleted in Dispose, since xUnit makes a new
 * instance per test. The results cover passing, refusing silently after a No, warning and error,
 * with the reason text returned through the out parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using Torritix.Tuning.Common.Applications;
using Torritix.Tuning.Common.Applications.Interfaces;
using Xunit;

namespace Torritix.Tests
{
    public class FileHelperTests : IDisposable
    {
        /// <summary>
        /// Records the text of each yes/no question and answers Yes; every other kind of message
        /// throws, so an unexpected one fails the test.
        /// </summary>
        [Export(typeof(IShowMessageService))]
        public class Answers : IShowMessageService
        {
            public bool Yes;
            public readonly List<string> Asked = new List<string>();

            public bool ShowYesNoQuestion(object owner, string title, string message) { Asked.Add(message); return Yes; }
            public bool ShowYesNoWarning(object owner, string title, string message) { Asked.Add(message); return Yes; }

            public void ShowMessage(object owner, string message) => throw new NotSupportedException();
            public void ShowMessage(object owner, string aTitil, string message) => throw new NotSupportedException();
            public void ShowWarning(object owner, string message) => throw new NotSupportedException();
            public void ShowWarning(object owner, string aTitil, string message) => throw new NotSupportedException();
            public void ShowError(object owner, string message) => throw new NotSupportedException();
            public void ShowError(object owner, string aTitile, string message) => throw new NotSupportedException();
            public bool? ShowQuestion(object owner, string message) => throw new NotSupportedException();
            public bool ShowYesNoQuestion(object owner, string message) => throw new NotSupportedException();
        }

        /// <summary>
        /// A new GUID per instance keeps tests from meeting each other's files.
        /// </summary>
        private readonly string FFolder = Path.Combine(Path.GetTempPath(), "torritix-filehelper-" + Guid.NewGuid().ToString("N"));
        private readonly IFileHelper FHelper;
        private readonly Answers FAnswers;

        public FileHelperTests()
        {
            Directory.CreateDirectory(FFolder);
            CompositionContainer lContainer = Composition.Create(typeof(Answers));
            FHelper = lContainer.GetExportedValue<IFileHelper>();
            // The cast holds because the container's IShowMessageService is Answers.
            FAnswers = (Answers)lContainer.GetExportedValue<IShowMessageService>();
        }

        public void Dispose()
        {
            Directory.Delete(FFolder, true);
        }

        /// <summary>
        /// Puts the name under the test folder and passes null for the third argument; the reason
        /// text comes back through aMessage.
        /// </summary>
        private PathValidateResult Check(string aName, CheckDirectory aCheck, out string aMessage)
        {
            return FHelper.CheckDirectoryAndFileNameInvalid(Path.Combine(FFolder, aName), aCheck, null, out aMessage);
        }

        [Fact]
        public void WritingANewFileInAWritableFolderPasses()
        {
            string lMessage;
            // A new file in an existing folder passes without a question, and the check itself
            // writes nothing to disk.
            Assert.Equal(PathValidateResult.NoErrorWarn, Check("out.txt", CheckDirectory.Write, out lMessage));
            Assert.Null(lMessage);
            Assert.Empty(FAnswers.Asked);
            Assert.Empty(Directory.GetFileSystemEntries(FFolder));
        }

        [Fact]
        public void AMissingFolderIsCreatedOnYesAndRefusedSilentlyOnNo()
        {
            string lMessage;
            string lName = Path.Combine("new", "out.txt");
            // While Yes is false, the missing folder is asked about, refused without a message and
            // not created. Answered Yes, the same check creates it, with one question per call.
            Assert.Equal(PathValidateResult.ErrorWarnDoNotPopErrorWindow, Check(lName, CheckDirectory.Write, out lMessage));
            Assert.Null(lMessage);
            Assert.False(Directory.Exists(Path.Combine(FFolder, "new")));

            FAnswers.Yes = true;
            Assert.Equal(PathValidateResult.NoErrorWarn, Check(lName, CheckDirectory.Write, out lMessage));
            Assert.True(Directory.Exists(Path.Combine(FFolder, "new")));
            Assert.Equal(2, FAnswers.Asked.Count);
        }

        [Fact]
        public void AnExistingFileNeedsYesToBeReplacedAndAReadOnlyOneIsRefusedWithItsName()
        {
            string lMessage;
            string lFile = Path.Combine(FFolder, "old.txt");
            File.WriteAllText(lFile, "kept");
            // An existing file is asked about: No refuses it silently, and Yes lets it pass.
            Assert.Equal(PathValidateResult.ErrorWarnDoNotPopErrorWindow, Check("old.txt", CheckDirectory.Write, out lMessage));
            Assert.Null(lMessage);

            FAnswers.Yes = true;
            Assert.Equal(PathValidateResult.NoErrorWarn, Check("old.txt", CheckDirectory.Write, out lMessage));
            File.SetAttributes(lFile, FileAttributes.ReadOnly);
            Assert.True(new FileInfo(lFile).IsReadOnly);
            // A read-only file is refused even after Yes, with the file name in the message. Each
            // of the three checks asked one question, this one included.
            Assert.Equal(PathValidateResult.ErrorWarnDoNotPopErrorWindow, Check("old.txt", CheckDirectory.Write, out lMessage));
            Assert.Contains("old.txt", lMessage);
            Assert.Equal(3, FAnswers.Asked.Count);
        }

        [Fact]
        public void BadNamesAndAMissingFolderToReadFromAreRefused()
        {
            string lMessage;
            // A name with no extension is an error naming the full path.
            Assert.Equal(PathValidateResult.ErrorPopErrorWindow, Check("report", CheckDirectory.Write, out lMessage));
            Assert.Contains(Path.Combine(FFolder, "report"), lMessage);
            Assert.Contains("extension", lMessage);
            // A bare extension leaves the name empty, which is a warning, and so is a relative
            // path.
            Assert.Equal(PathValidateResult.WarnPopWarnWindow, Check(".txt", CheckDirectory.Write, out lMessage));
            Assert.Contains("name is empty", lMessage);
            Assert.Equal(PathValidateResult.WarnPopWarnWindow, FHelper.CheckDirectoryAndFileNameInvalid("out.txt", CheckDirectory.Write, null, out lMessage));
            Assert.Contains("Path is invalid", lMessage);
            // A null character gives an error whose message is the file name, a line break and the
            // reason.
            Assert.Equal(PathValidateResult.ErrorPopErrorWindow, FHelper.CheckDirectoryAndFileNameInvalid(FFolder + Path.DirectorySeparatorChar + "bad\0name.txt", CheckDirectory.Write, null, out lMessage));
            Assert.Equal("bad\0name.txt\r\n The file name is invalid", lMessage);

            // Read needs the folder to exist: a missing one is an error, never asked about and
            // never created.
            Assert.Equal(PathValidateResult.ErrorPopErrorWindow, Check(Path.Combine("missing", "in.txt"), CheckDirectory.Read, out lMessage));
            Assert.NotNull(lMessage);
            Assert.False(Directory.Exists(Path.Combine(FFolder, "missing")));
            Assert.Empty(FAnswers.Asked);
        }
    }
}
