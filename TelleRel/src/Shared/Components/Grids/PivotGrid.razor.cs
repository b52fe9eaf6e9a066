/*
 * Renders a DevExpress pivot grid directly from the current DataSource page, with its row, column
 * and data fields laid out by a pivot table template. OnParametersSet casts the template before
 * each render, and BuildRenderTree reads DataSource.Items on every render, so a new page or
 * template appears on the next render. Column headers and summed data cells are formatted as in
 * the chart component's grid.
 */
using System;
using System.Dynamic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using DevExpress.Blazor;

namespace TelleRel.Shared.Components.Grids;

public class PivotGrid: ComponentBase
{
    /// <summary>
    /// Set in OnParametersSet, which runs before BuildRenderTree.
    /// </summary>
    private NavPivotTable _template;

    [Parameter]
    public NavObjectTemplateBase Template { get; set; }

    [Parameter]
    public PaginatedList<ExpandoObject> DataSource { get; set; }

    [Inject]
    public INavLocalizer L { get; set; } = null!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxPivotGrid<ExpandoObject>>(0);
        // Bound directly rather than through a cached provider, so each render shows the items
        // currently passed in.
        builder.AddAttribute(1, "Data", DataSource.Items);
        builder.AddAttribute(2, "ShowFieldHeaders", false);
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(fields =>
        {
            foreach (var row in _template.Rows)
            {
                fields.OpenComponent<DxPivotGridField>(4);
                fields.AddAttribute(5, "Field", row.Name);
                fields.AddAttribute(6, "Caption", row.Caption);
                // Unlike the chart's grid, row fields here also get the template caption.
                fields.AddAttribute(7, "SortOrder", PivotGridSortOrder.Ascending);
                fields.AddAttribute(8, "Area", PivotGridFieldArea.Row);
                fields.CloseComponent();
            }

            foreach (var column in _template.Columns)
            {
                // The converted interval is captured by the header template and decides whether
                // quarter formatting applies.
                var groupIntervalType = column.GroupIntervalType.ConvertTo<PivotGridGroupInterval>(false);
                fields.OpenComponent<DxPivotGridField>(9);
                fields.AddAttribute(10, "Field", column.FieldName);
                fields.AddAttribute(11, "Area", PivotGridFieldArea.Column);
                fields.AddAttribute(12, "GroupInterval", groupIntervalType);
                fields.AddAttribute(13, "Caption", column.Caption);
                fields.AddAttribute(14, "HeaderTemplate", (RenderFragment<object>)(header => content =>
                {
                    // A non-null quarter header is passed as argument {0} to the localized
                    // pattern; DateTime headers show as day-month-four-digit year; other values
                    // pass through unchanged.
                    if (header != null && groupIntervalType == PivotGridGroupInterval.DateQuarter)
                        content.AddContent(15, string.Format(L["PivotTable.QuarterAbbr"], header));
                    else if (header is DateTime date)
                        content.AddContent(16, $"{date:dd-MM-yyyy}");
                    else
                        content.AddContent(17, header);
                }));
                fields.CloseComponent();
            }

            foreach (var dataField in _template.DataFields)
            {
                var summaryType = dataField.SummaryType.ConvertTo<PivotGridSummaryType>(false);
                fields.OpenComponent<DxPivotGridField>(18);
                fields.AddAttribute(19, "Field", dataField.FieldName);
                fields.AddAttribute(20, "Caption", dataField.Caption);
                fields.AddAttribute(21, "Area", PivotGridFieldArea.Data);
                fields.AddAttribute(22, "SummaryType", summaryType);
                fields.AddAttribute(23, "DataTemplate", (RenderFragment<object>)(value => content =>
                {
                    // Only non-null Sum values become doubles with two decimals and group
                    // separators in the current culture; other summary types and nulls render raw.
                    if (value != null && summaryType == PivotGridSummaryType.Sum)
                    {
                        content.OpenElement(24, "span");
                        content.AddContent(25, $"{Convert.ToDouble(value):N2}");
                        content.CloseElement();
                    }
                    else
                    {
                        content.AddContent(26, value);
                    }
                }));
                fields.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }
    
    protected override void OnParametersSet()
    {
        // A direct cast, so a Template of any other type throws InvalidCastException.
        _template = (NavPivotTable) Template;
    }
}
