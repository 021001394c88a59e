/*
 * Base for bindable descriptions of UI elements, holding name, caption, hints, images, command,
 * shortcut, alignment and the enable and visible flags. Each setter stores the value and raises
 * PropertyChanged only when it differs from the current one, so bindings refresh only on real
 * changes. Hints, DisplayName, Glyph and LargeGlyph are virtual so derived models can change how
 * they are read or stored.
 */
using System.Linq.Expressions;
using System.Waf.Applications;
using System.Windows.Input;

namespace Torritix.Tuning.Common.Applications.DataModels
{
  /// <summary>
  /// Base class for all the datamodel, this class included the properties for all the control.
  /// The UI control will bind the properties.
  /// Example, BarSubItem.name x:Name = {Binding} 
  /// <BarSubItem Name="shackupGrp" Caption="My Backup" x:Name="{Binding Path=Name}"/>
  /// </summary>
 public abstract class BaseUIDataModel : DataModel
  {
    #region Member Variables

    private string FName;
    private string FDisplayName;
    private string FHints;
    private object FGlyph;
    private object FLargeGlyph;
    private ICommand FCommandAction;
    private bool FIsAlignmentFar;
    private string FShortCutKey;
    private bool FIsShowCaption;
    /// <summary>
    /// Enabled and visible start true; the other flags start false and the references start null.
    /// </summary>
    private bool FIsEnable = true;
    private bool FIsVisible = true;

    #endregion

    /// <summary>
    /// Name and DisplayName go through their setters, so each raises one change from null to empty.
    /// Setting the glyphs to null raises nothing, because they are already null.
    /// </summary>
    protected BaseUIDataModel()
    {
      FCommandAction = null;

      this.Name = string.Empty;
      this.DisplayName = string.Empty;
      this.Glyph = null;
      this.LargeGlyph = null;
    }

    /// <summary>
    /// Commands and glyphs compare by reference, so assigning a different but equal object still
    /// raises a change; strings compare by value.
    /// </summary>
    public ICommand CommandAction
    {
      get
      {
        return FCommandAction;
      }
      set
      {
        if (FCommandAction != value)
        {
          FCommandAction = value;
          // The lambda form ties the raised property name to the property itself rather than to a
          // string literal.
          RaisePropertyChanged(() => this.CommandAction);
        }
      }
    }

    public string Name
    {
      get
      {
        return FName;
      }
      set
      {
        if (FName != value)
        {
          FName = value;
          RaisePropertyChanged(() => this.Name);
        }
      }
    }

    public virtual string Hints
    {
      get
      {
        return FHints;
      }
      set
      {
        if (FHints != value)
        {
          FHints = value;
          RaisePropertyChanged(() => this.Hints);
        }
      }
    }

    public bool IsAlignmentFar
    {
      get
      {
        return FIsAlignmentFar;
      }
      set
      {
        if (FIsAlignmentFar != value)
        {
          FIsAlignmentFar = value;
          RaisePropertyChanged(() => this.IsAlignmentFar);
        }
      }
    }

    public string ShortCutKey
    {
      get
      {
        return FShortCutKey;
      }
      set
      {
        if (FShortCutKey != value)
        {
          FShortCutKey = value;
          RaisePropertyChanged(() => this.ShortCutKey);
        }
      }
    }

    public bool IsShowCaption
    {
      get
      {
        return FIsShowCaption;
      }
      set
      {
        if (FIsShowCaption != value)
        {
          FIsShowCaption = value;
          RaisePropertyChanged(() => this.IsShowCaption);
        }
      }
    }

    public bool IsEnable
    {
      get
      {
        return FIsEnable;
      }
      set
      {
        if (FIsEnable != value)
        {
          FIsEnable = value;
          RaisePropertyChanged(() => this.IsEnable);
        }
      }
    }

    public bool IsVisible
    {
      get
      {
        return FIsVisible;
      }
      set
      {
        if (FIsVisible != value)
        {
          FIsVisible = value;
          RaisePropertyChanged(() => this.IsVisible);
        }
      }
    }

    public virtual string DisplayName
    {
      get
      {
        return FDisplayName;
      }
      set
      {
        if (FDisplayName != value)
        {
          FDisplayName = value;
          RaisePropertyChanged(() => this.DisplayName);
        }
      }
    }

    /// <summary>
    /// An override that does not call the base setter also skips the change notification.
    /// </summary>
    public virtual object Glyph
    {
      get
      {
        return FGlyph;
      }
      set
      {
        if (FGlyph != value)
        {
          FGlyph = value;
          RaisePropertyChanged(() => this.Glyph);
        }
      }
    }

    public virtual object LargeGlyph
    {
      get
      {
        return FLargeGlyph;
      }
      set
      {
        if (FLargeGlyph != value)
        {
          FLargeGlyph = value;
          RaisePropertyChanged(() => this.LargeGlyph);
        }
      }
    }
  }
}
