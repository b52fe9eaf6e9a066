/*
 * Declares one grid column that registers itself with the enclosing NavDataGrid on initialization
 * and unregisters on disposal. It receives that grid as the cascading value named "NavDataGrid".
 * It renders a single DevExpress column chosen by Type: a spin-edit column for Number, Currency
 * and Percentage, a date-edit column for Date, a templated column for Custom, and a plain column
 * otherwise. DisplayFormat supplies a default .NET format string for the numeric and date types
 * when none is given.
 */
#nullable enable

using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace TelleRel.Shared.Components.NavDataGrid
{
  public class NavDataGridColumn<TItem> : ComponentBase, IDisposable
  {

    private string? _displayFormat;

    [CascadingParameter(Name = "NavDataGrid")]
    public NavDataGrid<TItem>? Grid { get; set; }

    [Parameter]
    public string Caption { get; set; } = string.Empty;

    [Parameter]
    public RenderFragment<TItem>? DisplayTemplate { get; set; }

    [Parameter]
    public bool Filterable { get; set; }

    [Parameter]
    public bool Sortable { get; set; }

    [Parameter]
    public string? Field { get; set; }

    [Parameter]
    public NavDataGridColumnType Type { get; set; } = NavDataGridColumnType.Text;

    [Parameter]
    public string? DisplayFormat
    {
      get
      {
        // An explicit format wins. Otherwise the default chosen from Type is stored in
        // _displayFormat, so later reads return it even if Type changes; a Currency column read
        // once keeps "C" after switching to Date.
        if (!string.IsNullOrWhiteSpace(_displayFormat))
          return _displayFormat;
        // Text and Custom fall through to the existing value, so their format stays unset.
        _displayFormat = Type switch
        {
          NavDataGridColumnType.Number => "N",
          NavDataGridColumnType.Currency => "C",
          NavDataGridColumnType.Percentage => "P",
          NavDataGridColumnType.Date => "dd MMMM yyyy - HH:mm",
          _ => _displayFormat
        };
        return _displayFormat;
      }
      set => _displayFormat = value;
    }

    [Parameter]
    public int? Width { get; set; }

    /// <summary>
    /// Width 120 gives "120px", and null gives an empty string.
    /// </summary>
    public string WidthInPixel { get { return Width == null ? string.Empty : $"{Width}px"; } }

    protected override void OnInitialized()
    {
      // The column must sit inside a grid that cascades itself under that name; a null Grid throws
      // here.
      Grid.AddColumn(this);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
        Grid.RemoveColumn(this);
    }

    public void Dispose()
    {
      Dispose(disposing: true);
      GC.SuppressFinalize(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      switch (Type)
      {
        case NavDataGridColumnType.Number:
        case NavDataGridColumnType.Currency:
        case NavDataGridColumnType.Percentage:
          builder.OpenComponent<DevExpress.Blazor.DxDataGridSpinEditColumn>(0);
          builder.AddAttribute(1, "Field", Field);
          builder.AddAttribute(2, "Caption", Caption);
          builder.AddAttribute(3, "DisplayFormat", DisplayFormat);
          // The Width attribute is added only when a width is given, so the grid's own default
          // applies otherwise.
          if (Width != null)
            builder.AddAttribute(4, "Width", WidthInPixel);
          builder.CloseComponent();
          break;

        case NavDataGridColumnType.Date:
          builder.OpenComponent<DevExpress.Blazor.DxDataGridDateEditColumn>(0);
          builder.AddAttribute(1, "Field", Field);
          builder.AddAttribute(2, "Caption", Caption);
          builder.AddAttribute(3, "DisplayFormat", DisplayFormat);
          if (Width != null)
            builder.AddAttribute(4, "Width", WidthInPixel);
          builder.CloseComponent();
          break;

        case NavDataGridColumnType.Custom:
          builder.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(0);
          builder.AddAttribute(1, "Caption", Caption);
          // For Custom columns Field is optional, since the cell content comes from the template.
          if (!string.IsNullOrWhiteSpace(Field))
            builder.AddAttribute(2, "Field", Field);
          if (Width != null)
            builder.AddAttribute(3, "Width", WidthInPixel);
          // DevExpress hands each row over as object, so it is cast back to TItem to call the
          // typed DisplayTemplate. DisplayTemplate must be set for Custom columns, or rendering a
          // cell fails.
          builder.AddAttribute(4, "DisplayTemplate", (RenderFragment<object>)((context) => (RenderTreeBuilder cell) =>
          {
            cell.AddContent(5, DisplayTemplate((TItem)context));
          }));
          builder.CloseComponent();
          break;

        // Covers Text and any other Type value; no DisplayFormat is passed to these columns.
        default:
          builder.OpenComponent<DevExpress.Blazor.DxDataGridColumn>(0);
          builder.AddAttribute(1, "Field", Field);
          builder.AddAttribute(2, "Caption", Caption);
          if (Width != null)
            builder.AddAttribute(3, "Width", WidthInPixel);
          builder.CloseComponent();
          break;
      }
    }
  }
}
