/*
 * Follows status bar notifications from module services to StatusBarViewModel. Notifications sent
 * before a service is activated are kept and replayed on activation. After that, only the active
 * service's notifications change the status bar, and switching back replays what the first service
 * sent while it was inactive.
 */
using System.ComponentModel.Composition;
using Torritix.Tuning.Common.Applications.Services;
using Torritix.Tuning.Common.Applications.StatusBar;
using Torritix.Tuning.Common.Applications.Views;
using Torritix.Tuning.Common.Business.StatusBar;
using Xunit;

namespace Torritix.Tests
{
    public class StatusBarTests
    {
        /// <summary>
        /// Exported so composition finds an IStatusBarView part.
        /// </summary>
        [Export(typeof(IStatusBarView))]
        public class StatusBarView : IStatusBarView
        {
        }

        /// <summary>
        /// NonShared, so the two GetExportedValue calls give two modules; the test treats their
        /// imported services as separate.
        /// </summary>
        [Export, PartCreationPolicy(CreationPolicy.NonShared)]
        public class ModuleService : BaseModuleService
        {
            [ImportingConstructor]
            public ModuleService(IStatusBarNotificationService aService)
            {
                StatusBarNotificationService = aService;
            }

            protected override void AddConcurrentRules()
            {
            }
        }

        [Fact]
        public void WhatAModuleSentShowsWhenActivatedAndOnlyTheActiveModuleReachesTheStatusBar()
        {
            var lContainer = Composition.Create(typeof(StatusBarView), typeof(ModuleService));
            IStatusBarNotificationService lFirst = lContainer.GetExportedValue<ModuleService>().StatusBarNotificationService;
            IStatusBarNotificationService lSecond = lContainer.GetExportedValue<ModuleService>().StatusBarNotificationService;
            StatusBarViewModel lStatusBar = lContainer.GetExportedValue<StatusBarViewModel>();

            // Sent while no one listens: kept, then handed on in the order sent.
            lFirst.SendNotification(StatusNotificationCategory.Message, "Loading");
            lFirst.SendNotification(StatusNotificationCategory.Message, "Loaded");
            lFirst.SendNotification(StatusNotificationCategory.HideProgessing, null);
            lFirst.SendNotification(StatusNotificationCategory.ShowProgessing, null);
            lFirst.SendNotification(StatusNotificationCategory.TotalDataInfo, "10 rows");
            lFirst.SendNotification(StatusNotificationCategory.SelectedDataInfo, "2 rows");
            lStatusBar.ActivateStatusBarNotificationService(lFirst);
            // The replay keeps the last message, and Show after Hide leaves progress visible; the
            // data texts come straight from their notifications.
            Assert.Equal("Loaded", lStatusBar.Progress.ProgressMessage);
            Assert.True(lStatusBar.Progress.Visible);
            Assert.Equal("10 rows", lStatusBar.TotalDataInformation);
            Assert.Equal("2 rows", lStatusBar.SelectedDataInformation);

            // Clear empties the three texts and hides progress.
            lFirst.SendNotification(StatusNotificationCategory.Clear, null);
            Assert.Equal(new[] { "", "", "" }, new[] { lStatusBar.Progress.ProgressMessage, lStatusBar.TotalDataInformation, lStatusBar.SelectedDataInformation });
            Assert.False(lStatusBar.Progress.Visible);

            lFirst.SendNotification(StatusNotificationCategory.TotalDataInfo, "5 rows");
            lStatusBar.ActivateStatusBarNotificationService(lSecond);
            // The second service has sent nothing, so its total is empty and lFirst's 5 rows is
            // not shown.
            Assert.Equal("", lStatusBar.TotalDataInformation);
            // Sent by the now inactive first service: kept for later, not shown.
            lFirst.SendNotification(StatusNotificationCategory.TotalDataInfo, "7 rows");
            lSecond.SendNotification(StatusNotificationCategory.SelectedDataInfo, "1 row");
            Assert.Equal("", lStatusBar.TotalDataInformation);
            Assert.Equal("1 row", lStatusBar.SelectedDataInformation);

            // Back on the first module: only what it sent meanwhile, the handed-on notifications are forgotten.
            lStatusBar.ActivateStatusBarNotificationService(lFirst);
            // Of the totals sent after Clear, the last one shows.
            Assert.Equal("7 rows", lStatusBar.TotalDataInformation);
            Assert.Equal("", lStatusBar.Progress.ProgressMessage);
        }
    }
}
