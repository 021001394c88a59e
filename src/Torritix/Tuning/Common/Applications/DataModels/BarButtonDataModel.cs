namespace Torritix.Tuning.Common.Applications.DataModels
{
  /// <summary>
  /// BTW, it is not real button of BarManager, but rather the properties of button.
  /// </summary>
  public class BarButtonDataModel : BaseUIDataModel
  {
  }
}
