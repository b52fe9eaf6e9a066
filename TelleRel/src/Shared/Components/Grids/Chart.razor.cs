/*
 * Code-behind for a chart view: when the component initializes, it casts the Template parameter to
 * NavChart and keeps the rows of the paginated DataSource for the markup to bind.
 */
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using System.Collections.Generic;
using System.Dynamic;

namespace TelleRel.Shared.Components.Grids
{
    public partial class Chart : ComponentBase
    {
        [Parameter]
        public NavObjectTemplateBase Template { get; set; }
        [Parameter]
        public PaginatedList<ExpandoObject> DataSource { get; set; }
        [Inject]
        private INavLocalizer L { get; set; }
        private NavChart _template;
        private IEnumerable<IDictionary<string, object>> _source;
        protected override void OnInitialized()
        {
            _template = (NavChart)Template;
            // Each ExpandoObject row is exposed through its IDictionary<string, object> view so
            // columns can be read by name.
            _source = DataSource.Items;
        }
    }
}
