/*
 * Defines ComboboxItem, whose equality compares values by their string form, and PivotFieldFilter,
 * which pairs a field and caption with a list of such items.
 */
using NavSmartLib.Shared.Enums;
using System.Collections.Generic;
using NavSmartLib.Shared.Extensions;

namespace TelleRel.Shared.Components.Popups.Filter.Model
{
  public class ComboboxItem
  {
    public string Text { get; set; }
    public object Value { get; set; }

    /// <summary>
    /// Values match by ToString, so an int 5 equals the string "5", and null equals "". Text is
    /// ignored.
    /// </summary>
    public bool Equals(ComboboxItem item)
    {
      if ((object)item == null)
        return false;
      if ((object)this == (object)item)
        return true;
      // An instance of a derived type never equals a base ComboboxItem.
      if (this.GetType() != item.GetType())
        return false;
      if ((Value == null || Value.ToString() == "") && (item.Value == null || item.Value.ToString() == ""))
        return true;
      if (Value == null || item.Value == null)
        return false;
      return Value.ToString() == item.Value.ToString();
    }

    /// <summary>
    /// Two nulls are equal, and a null left side with a non-null right side is not; otherwise
    /// Equals decides, and it also handles a null right side.
    /// </summary>
    public static bool operator ==(ComboboxItem leftItem, ComboboxItem rightItem)
    {
      if ((object)leftItem == null)
      {
        if ((object)rightItem == null)
          return true;
        return false;
      }
      else
        return leftItem.Equals(rightItem);
    }

    public static bool operator !=(ComboboxItem leftItem, ComboboxItem rightItem)
    {
      return !(leftItem == rightItem);
    }
  }

  public class PivotFieldFilter
  {
    public string FieldName { get; set; }
    public string Caption { get; set; }

    /// <summary>
    /// Values starts as an empty list, so it is not null unless it is assigned null.
    /// </summary>
    public List<ComboboxItem> Values { get; set; } = new List<ComboboxItem>();
  }
}
