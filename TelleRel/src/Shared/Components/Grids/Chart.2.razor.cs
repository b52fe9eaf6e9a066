/*
 * On initialization the chart narrows its generic template parameter to a NavChart and exposes the
 * page's rows as key-value dictionaries.
 */
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Dynamic;

namespace TelleRel.Shared.Components.Grids
{
    public partial class Chart
    {
        #region Parameters
        [Parameter] public NavObjectTemplateBase Template { get; set; }
        [Parameter] public PaginatedList<ExpandoObject> DataSource { get; set; }

        [Inject] private INavLocalizer L { get; set; }
        #endregion

        #region Variables
        private NavChart _template;
        private IEnumerable<IDictionary<string, object>> _source;
        #endregion

        #region Methods
        protected override void OnInitialized()
        {
            // The cast throws if Template is not a NavChart.
            _template = (NavChart)Template;
            // ExpandoObject implements IDictionary<string, object>, so each row is read by
            // property name; a null DataSource throws here.
            _source = DataSource.Items;
        }
        #endregion
    }
}
