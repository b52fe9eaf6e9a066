/*
 * Displays one alert at a time on behalf of NavAlertService: show events store the alert, build
 * its CSS class and make it visible, and hide events clear it; a newer alert simply replaces the
 * one shown.
 */
using Microsoft.AspNetCore.Components;
using System;
namespace TelleRel.Shared.Components.NavAlert
{
    public partial class NavAlert : ComponentBase, IDisposable
    {
        [Inject]
        private NavAlertService NavAlertService { get; set; }
        protected string CssClass { get; set; }
        private Alert _alert { get; set; }
        private bool _visible { get; set; }
        protected override void OnInitialized()
        {
            NavAlertService.OnShow += ShowAlert;
            NavAlertService.OnHide += HideAlert;
        }
        private void ShowAlert(Alert alert)
        {
            _alert = alert;
            BuildCssClass();
            _visible = true;
            StateHasChanged();
        }
        private void HideAlert()
        {
            _visible = false;
            // The hide event comes from the service's timer thread, so the reset and re-render are
            // marshalled onto the renderer's dispatcher.
            InvokeAsync(() =>
            {
                _alert = null;
                _visible = false;
                StateHasChanged();
            });
        }
        private void BuildCssClass()
        {
            CssClass = $"alert alert-dismissible alert-{_alert.Level.ToString().ToLower()}";
        }
        public void Dispose()
        {
            NavAlertService.OnShow -= ShowAlert;
            NavAlertService.OnHide -= HideAlert;
        }
    }
}
