/*
 * Renders a DevExpress popup from Data, with NavPopupHeader as its title bar and one localized
 * line as its body. It keeps its own visibility flag, copied from the Visible parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DevExpress.Blazor;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs.WebReports;

namespace TelleRel.Shared.Components.Popups.InfoModal
{
    /// <summary>
    /// A popup with a report's name and when its data was last updated. It opens whenever its page
    /// hands it Visible, and its close button hides it until then.
    /// </summary>
    public class InfoModal : ComponentBase
    {
        /// <summary>
        /// This is a private copy, so closing can hide the popup without writing to a parameter the
        /// parent owns.
        /// </summary>
        private bool _visible;

        [Inject]
        public INavLocalizer L { get; set; }

        [Parameter]
        public bool Visible { get; set; }

        [Parameter]
        public InfoBaseDto Data { get; set; }

        /// <summary>
        /// Runs on every parameter update, so any parent re-render with Visible true reopens a
        /// closed popup.
        /// </summary>
        protected override void OnParametersSet() => _visible = Visible;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // With no Data, nothing is rendered, whatever Visible says.
            if (Data == null) return;

            builder.OpenComponent<DxPopup>(0);
            builder.AddAttribute(1, "CssClass", "nav-popup-info");
            builder.AddAttribute(2, "Visible", _visible);
            builder.AddAttribute(3, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenComponent<NavPopupHeader>(4);
                header.AddAttribute(5, "Text", Data.Name);
                header.AddAttribute(6, "CloseButtonClicked", EventCallback.Factory.Create(this, () => _visible = false));
                header.CloseComponent();
            }));
            builder.AddAttribute(7, "Content", (RenderFragment)(content =>
            {
                content.OpenElement(8, "p");
                // The localized entry is a format string whose {0} receives the day.month.year
                // date and the 24-hour time.
                content.AddContent(9, string.Format(L["WebReport.LastUpdateDate"], Data.LastDataUpdatedAt.ToString("dd.MM.yyyy HH:mm")));
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
