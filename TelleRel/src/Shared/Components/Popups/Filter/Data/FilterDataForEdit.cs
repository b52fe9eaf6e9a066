/*
 * Extends FilterData with an edit-mode flag and a filter string. It raises PropertyChanged
 * whenever either one changes, so bound UI can react.
 */
using TelleRel.Shared.Components.Popups.Filter.Model;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using NavSmartLib.Shared.Enums;

namespace TelleRel.Shared.Components.Popups.Filter.Data
{
  public class FilterDataForEdit : FilterData, INotifyPropertyChanged
  {

    public event PropertyChangedEventHandler PropertyChanged;

    private bool _IsInEditMode { get; set; } = false;

    public bool IsInEditMode
    {
      get
      {
        return _IsInEditMode;
      }
      set
      {
        // Assigning the current value again raises no event. FilterStr, by contrast, raises an
        // event on every assignment.
        if (value == _IsInEditMode)
          return;
        _IsInEditMode = value;
        NotifyPropertyChanged();
      }
    }

    private string _filterStr { get; set; } = string.Empty;

    public string FilterStr
    {
      get
      {
        return _filterStr;
      }
      set
      {
        _filterStr = value;
        NotifyPropertyChanged();
      }
    }

    /// <summary>
    /// CallerMemberName fills in the calling property's name, such as "IsInEditMode", when no name
    /// is passed.
    /// </summary>
    private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }

    }
  }
}
