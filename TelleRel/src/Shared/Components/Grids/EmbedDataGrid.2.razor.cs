/*
 * Holds the parameters of a grid that shows one page of dynamic rows from a PaginatedList supplied
 * by the parent. Page changes aren't loaded here; they are reported back through OnPageIndexChange
 * so the parent can supply the new page.
 */
using System.Dynamic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.NavTemplates;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Shared.Components.Grids
{
    public partial class EmbedDataGrid
    {
        [Parameter]
        public NavObjectTemplateBase Template { get; set; }
        [Parameter]
        public PaginatedList<ExpandoObject> DataSource { get; set; }
        [Parameter]
        public EventCallback<int> OnPageIndexChange { get; set;}
        [Parameter]
        public int Height { get; set; }

        private NavTableBase _template;

        protected override void OnInitialized()
        {
            // The direct cast throws if Template isn't a NavTableBase.
            _template = (NavTableBase)Template;
            
            // Zero means Height was left unset, so it falls back to 450.
            if (Height == 0)
            {
                Height = 450;
            }
        }

        private async Task OnActivePageIndexChanged(int pageIndex)
        {
            // Converts the grid's zero-based index to a one-based page number, so index 0 is
            // reported as page 1.
            await this.OnPageIndexChange.InvokeAsync(pageIndex + 1);
        }
    }
}
