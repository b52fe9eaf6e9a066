using TelleRel.Shared.Components.Popups.Filter.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;

namespace TelleRel.Shared.Components.Popups.Filter.Data
{
  public class FilterData
  {
    /// <summary>
    /// Controllo se il filtro ? selezionato
    /// </summary>
    public bool Selected { get; set; }
    /// <summary>
    /// Nome del campo
    /// </summary>
    public string FieldName { get; set; }
    /// <summary>
    /// Descrizione del campo
    /// </summary>
    public string Caption { get; set; }
    /// <summary>
    /// Filtro utilizzato
    /// </summary>
    public FilterOperandType Filter { get; set; }
    /// <summary>
    /// Valori utilizzati dal filtro 1
    /// </summary>
    public object FilterValue1 { get; set; }
    /// <summary>
    /// Valori utilizzati dal filtro 2
    /// </summary>
    public object FilterValue2 { get; set; }
    /// <summary>
    /// Tipo del campo
    /// </summary>
    public string FieldType { get; set; }

    private List<ComboboxItem> _selectedFilterValues = null;
    /// <summary>
    /// Built lazily from FilterValue1, split on commas. It is rebuilt whenever the cached list is
    /// null or empty, so an empty assigned list is replaced on the next read.
    /// </summary>
    public List<ComboboxItem> SelectedFilterValues
    {
      get
      {
        if(_selectedFilterValues == null || _selectedFilterValues.Count == 0)
        {
          // A null or blank FilterValue1 yields an empty list. Because it is empty, it is
          // recomputed on every read.
          if (string.IsNullOrWhiteSpace(FilterValue1?.ToString()))
          {
            _selectedFilterValues = new List<ComboboxItem>();
          }
          else
          {
            _selectedFilterValues = new List<ComboboxItem>();

            // Decimal and double values are both parsed to double with the invariant culture, and
            // Text keeps the original piece. For example, "1.5,2" gives Value 1.5 and 2.0. A piece
            // that does not parse throws.
            if (FieldType == typeof(decimal).FullName || FieldType == typeof(double).FullName)
            {
              foreach (string singleSelectedValue in FilterValue1.ToStringWithFormat().Split(','))
              {
                // Creo la combobox item con il text "formattato nel modo giusto" e il value convertito nel tipo originario
                double convertedNumericValue = double.Parse(singleSelectedValue, CultureInfo.InvariantCulture);
                _selectedFilterValues.Add(new ComboboxItem() { Text = singleSelectedValue, Value = convertedNumericValue });
              }
            }
            else if (FieldType == typeof(DateTime).FullName)
            {
              // Empty pieces and pieces starting with "@" stay strings. Others go through
              // Convert.ToDateTime, which uses the current culture and throws on bad text.
              foreach (string singleSelectedValue in FilterValue1.ToStringWithFormat().Split(','))
              {
                // Creo la combobox item con il text "formattato nel modo giusto" e il value convertito nel tipo originario
                _selectedFilterValues.Add(new ComboboxItem() { Text = singleSelectedValue, Value = (string.IsNullOrEmpty(singleSelectedValue) || singleSelectedValue.StartsWith("@")) ? singleSelectedValue : (object)Convert.ToDateTime(singleSelectedValue) });
              }
            }
            else
            {
              // For any other field type, Text and Value both hold the raw piece.
              foreach (string singleSelectedValue in FilterValue1.ToStringWithFormat().Split(','))
              {
                _selectedFilterValues.Add(new ComboboxItem() { Text = singleSelectedValue, Value = singleSelectedValue });

              }
            }
          }
        }

        return _selectedFilterValues;
      }
      // Assigning null or an empty list means the next read rebuilds from FilterValue1.
      set => _selectedFilterValues = value;
    }
  }
}
