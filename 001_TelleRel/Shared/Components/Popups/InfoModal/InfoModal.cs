using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Shared.Components.Popups.InfoModal
{
    /// <summary>A report's name and when its data was last updated, while Visible.</summary>
    public class InfoModal : ComponentBase
    {
        [Inject]
        public INavLocalizer L { get; set; }

        [Parameter]
        public bool Visible { get; set; }

        [Parameter]
        public InfoBaseDto Data { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible || Data == null) return;

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "nav-popup-info card p-3");
            builder.OpenElement(2, "b");
            builder.AddContent(3, Data.Name);
            builder.CloseElement();
            builder.OpenElement(4, "p");
            builder.AddContent(5, string.Format(L["WebReport.LastUpdateDate"], Data.LastDataUpdatedAt.ToString("dd.MM.yyyy HH:mm")));
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
