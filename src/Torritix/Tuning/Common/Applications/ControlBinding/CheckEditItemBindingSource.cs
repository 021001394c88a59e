/*
 * Holds the caption, edit value, checked state and optional side editor for one check item.
 */
namespace Torritix.Tuning.Common.Applications.ControlBinding
{
  public class CheckEditItemBindingSource
  {
    public string Caption { get; set; }
    public object EditValue { get; set; }
    public bool Checked { get; set; }
    public IRadioItemEditor Editor { get; set; }
  }
}
