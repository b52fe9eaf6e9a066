/*
 * Pivot grid component that keeps its template as a NavPivotTable, alongside a page of dynamic
 * rows and a localizer.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using TelleRel.Common.Extensions;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Dynamic;

namespace TelleRel.Shared.Components.Grids
{
    public partial class PivotGrid
    {
        private NavPivotTable? _template;

        [Parameter]
        public NavObjectTemplateBase Template { get; set; } = null!;

        [Parameter]
        public PaginatedList<ExpandoObject> DataSource { get; set; } = null!;

        [Inject]
        public INavLocalizer L { get; set; } = null!;

        protected override void OnParametersSet()
        {
            // This cast is redone on every parameter update and throws InvalidCastException if
            // Template is not a NavPivotTable.
            _template = (NavPivotTable)Template;
        }
    }
}
