/*
 * Holds the parameters and lifecycle steps of a grid whose rows are dynamic objects. On
 * initialization the template is narrowed to a table template and the height defaults to 450. The
 * component then passes itself to the parent, which can later force a reload through RenderChild.
 */
using System;
using System.Dynamic;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Blazor;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using NavSmartLib.Shared.Models;
using NavSmartLib.Shared.Models.NavTemplates;

namespace TelleRel.Shared.Components.Grids
{
    public partial class DataGrid
    {
        [Parameter]
        public NavObjectTemplateBase Template { get; set; }
        [Parameter]
        public int Height { get; set; }

        [Parameter]
        public Func<DataSourceLoadOptionsBase, CancellationToken, Task<LoadResult>> CustomData { get; set; }

        [Parameter]
        public EventCallback<DataGrid> AfterChildInitialized { get; set; }

        private NavTableBase _template;

        protected override void OnInitialized()
        {
            // This is a direct cast, so a Template that isn't a NavTableBase throws
            // InvalidCastException, while a null Template leaves _template null.
            _template = (NavTableBase)Template;

            // Zero is the int default, meaning no Height was passed; any nonzero value, even a
            // negative one, is kept.
            if (Height == 0)
            {
                Height = 450;
            }
        }

        protected override async Task OnInitializedAsync()
        {
            // Gives the parent this instance, so it can keep the reference and call RenderChild
            // afterwards.
            await this.AfterChildInitialized.InvokeAsync(this);
        }

        private DevExpress.Blazor.DxDataGrid<ExpandoObject> refGrid;
        public void RenderChild()
        {
            // Throws NullReferenceException if refGrid hasn't been assigned yet.
            this.refGrid.Refresh();
        }
    }
}
