// Stand-in for DevExpress Blazor's DxTab: one tab of a DxTabs.
using Microsoft.AspNetCore.Components;

namespace DevExpress.Blazor
{
    public class DxTab : DxPart
    {
        [Parameter] public string Text { get; set; }
        [Parameter] public bool Visible { get; set; } = true;

        private (string, bool) shown;

        protected override void OnParametersSet()
        {
            if (shown == (Text, Visible)) return;
            shown = (Text, Visible);
            Owner?.Refresh();
        }
    }
}
