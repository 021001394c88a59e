/*
 * Describes the items of a radio-style list, the editors that can sit beside an item, and the
 * list's selected item. IRadioItemEditor gives each editor a BindingPath. The combo box source
 * adds its items, and the spin editor source adds a value with bounds. RadioListBindingSource
 * keeps the item list and the selected Value, which defaults to the first item on first read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Waf.Foundation;
using System.Linq;

namespace Torritix.Tuning.Common.Applications.ControlBinding
{
  public interface IRadioItemEditor
  {
    string BindingPath { get; }
  }

  public abstract class SingleRadioItemEditor : IRadioItemEditor
  {
    public string BindingPath { get; set; }
  }

  public class ComboBoxBindingSource : SingleRadioItemEditor
  {
    public IEnumerable ItemsSource { get; set; }
  }

  public class SpinEditorBindingSource : SingleRadioItemEditor
  {
    public decimal Value { get; set; }
    public decimal MinValue { get; set; }
    public decimal MaxValue { get; set; }
  }

  public class RadioListItemBindingSource
  {
    public string Caption { get; set; }
    public object Value { get; set; }
    public IRadioItemEditor Editor { get; set; }
  }

  /// <summary>
  /// The binding source is for binding the RadioListItem, usually with a RadioGroup.
  /// </summary>
  public class RadioListBindingSource : Model
  {
    private RadioListItemBindingSource FValue;

    public IEnumerable<RadioListItemBindingSource> ItemsSource { get; set; }

    public RadioListItemBindingSource Value
    {
      get
      {
        // The default is stored on first read and raises no change notification. With a null or
        // empty list the getter returns null and tries again on the next read.
        if (FValue == null && ItemsSource != null)
          FValue = ItemsSource.FirstOrDefault();

        return FValue;
      }

      set
      {
        // Items compare by reference, so assigning the same instance again raises nothing.
        if (FValue != value)
        {
          FValue = value;
          RaisePropertyChanged(() => Value);
        }
      }
    }
  }
}
