/*
 * Exports the base notification service as IStatusBarNotificationService, non-shared, so each
 * import gets its own instance.
 */
using System.ComponentModel.Composition;
using Torritix.Tuning.Common.Business.StatusBar;

namespace Torritix.Tuning.Common.Applications.StatusBar
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IStatusBarNotificationService))]
    public class StatusBarNotificationService : StatusBarNotificationBaseService
    {
    }
}
