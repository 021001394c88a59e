/*
 * Checks the change notifications and defaults of the library's data models, binding sources and
 * file dialog result. Both tests hang one Changes recorder on the models, set properties, and
 * compare the names raised, in order, with the expected list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Waf.Applications.Services;
using Torritix.Tuning.Common.Applications;
using Torritix.Tuning.Common.Applications.ControlBinding;
using Torritix.Tuning.Common.Applications.DataModels;
using Xunit;

namespace Torritix.Tests
{
    public class DataModelTests
    {
        /// <summary>
        /// Subscribes one shared list to every model, so names from all of them land in a single
        /// ordered record.
        /// </summary>
        private static List<string> Changes(params INotifyPropertyChanged[] aModels)
        {
            var lChanges = new List<string>();
            foreach (INotifyPropertyChanged lModel in aModels)
                lModel.PropertyChanged += (s, e) => lChanges.Add(e.PropertyName);
            return lChanges;
        }

        [Fact]
        public void WorkspaceIsClosedDrivesIsOpenedAndCloseCommandOnlyRequestsClose()
        {
            var lModel = new WorkspaceDataModel();
            List<string> lChanges = Changes(lModel);
            int lRequests = 0;
            lModel.RequestClose += (s, e) => lRequests++;

            // The command only raises RequestClose: IsClosed stays false and IsOpened keeps its
            // null start.
            lModel.CloseCommand.Execute(null);
            Assert.Equal(1, lRequests);
            Assert.False(lModel.IsClosed);
            Assert.Null(lModel.IsOpened);

            // Trace of the expected list: the first IsClosed=true raises IsClosed and IsOpened
            // (now false), and the repeat raises nothing. IsOpened=true raises only IsOpened and
            // leaves IsClosed true, and IsClosed=false raises only IsClosed.
            lModel.IsClosed = true;
            Assert.False(lModel.IsOpened);
            lModel.IsClosed = true;
            lModel.IsOpened = true;
            Assert.True(lModel.IsClosed);
            lModel.IsClosed = false;
            Assert.Equal(new[] { "IsClosed", "IsOpened", "IsOpened", "IsClosed" }, lChanges);
        }

        [Fact]
        public void ModelsRaiseChangesOnlyOnAChangeAndKeepTheirDefaults()
        {
            var lButton = new BarButtonDataModel();
            var lCheck = new BarCheckButtonDataModel();
            var lSub = new BarSubButtonDataModel();
            var lSearchItem = new TabSearchItemDataModel();
            List<string> lChanges = Changes(lButton, lCheck, lSub, lSearchItem);
            var lLinks = new ObservableCollection<BaseUIDataModel>();
            // The second pass sets the same values again, so each property appears once in the
            // list; a repeat raises nothing.
            for (int i = 0; i < 2; i++)
            {
                lButton.Name = "Run";
                lButton.IsEnable = false;
                lCheck.IsChecked = true;
                lSub.SubItemLinks = lLinks;
                lSearchItem.Caption = "Web";
            }
            Assert.Equal(new[] { "Name", "IsEnable", "IsChecked", "SubItemLinks", "Caption" }, lChanges);
            Assert.Equal(SearchItemType.Item, lSearchItem.ItemType);

            var lFirst = new RadioListItemBindingSource();
            var lSecond = new RadioListItemBindingSource();
            // Setting ItemsSource selects its first item as Value.
            var lRadio = new RadioListBindingSource { ItemsSource = new[] { lFirst, lSecond } };
            Assert.Same(lFirst, lRadio.Value);
            lRadio.Value = lSecond;
            Assert.Same(lSecond, lRadio.Value);

            var lType = new FileType("Text", ".txt");
            // A result is valid only with at least one file name and a file type; the empty
            // constructor gives an invalid one too.
            Assert.True(new SSFileDialogResult(new[] { "a.txt" }, lType).IsValid);
            Assert.False(new SSFileDialogResult(new string[0], lType).IsValid);
            Assert.False(new SSFileDialogResult(new[] { "a.txt" }, null).IsValid);
            Assert.False(new SSFileDialogResult().IsValid);
        }
    }
}
