/*
 * Fills a login form whose company choices come from the authentication service and sends the
 * completed command to the user facade. On initialization the company names are fetched, and each
 * becomes a combobox item. The selection event keeps the chosen items. On submit, their texts and
 * the current culture's language code are copied into the command before sign-in.
 */
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.Commands.Auth;
using NavSmartLib.Shared.Models.WrapperModels;
using MiriTec.Shared.Configuration;
using TelleRel.Shared.Components.Popups.Filter.Model;
using TelleRel.Shared.Layouts;
using TelleRel.Store.AppUseCase;
using TelleRel.Store.UserUseCase;

namespace TelleRel.Pages.Login;

[Layout(typeof(LoginLayout))]
public class LoginBase : FluxorComponent
{
    [Inject] public IState<UserState> UserState { get; set; }
    [Inject] public IState<AppState> AppState { get; set; }
    [Inject] public AppFacade AppFacade { get; set; }
    [Inject] public UserFacade UserFacade { get; set; }

    [Inject] public INavLocalizer L { get; set; }
    [Inject] public INavigatorConfiguration NavConfig { get; set; }
    [Inject] public IAuthenticationService AuthService { get; set; }



    /// <summary>
    /// Bound form model; SubmitForm fills its Companies and Language just before it is passed to
    /// SignIn.
    /// </summary>
    protected GenerateTokenCommand LoginViewModel = new();
    protected List<ComboboxItem> Companies;
    protected List<ComboboxItem> SelectedCompanies = new();



    #region LifeCycle

    protected override async Task OnInitializedAsync()
    {
        AppFacade.GetCurrentCulture();
        var companies = await GetCompanies();
        Companies = new List<ComboboxItem>();
        // Each name is both Text and Value, so a name "Alpha" becomes the item Text "Alpha", Value
        // "Alpha".
        foreach (var item in companies)
            Companies.Add(new ComboboxItem() { Text = item, Value = item });
        await base.OnInitializedAsync();
    }

    #endregion LifeCycle

    #region Events

    public void SubmitForm()
    {
        // Only item texts are sent; if the selection event passed null, Companies becomes null
        // instead of throwing.
        LoginViewModel.Companies = SelectedCompanies?.Select(x => x.Text).ToArray();
        LoginViewModel.Language = AppState.Value.CurrentCulture.BridgeLanguageCode;
        UserFacade.SignIn(LoginViewModel);
    }
    protected void OnCompanySelectionChanged(List<ComboboxItem> selectedItems)
    {
        SelectedCompanies = selectedItems;
    }

    #endregion Events

    #region Functions
    private async Task<List<string>> GetCompanies()
    {
        var res = await AuthService.GetCompaniesAsync();
        // A failed call yields an empty list, so the loop adds no items and Companies stays a
        // non-null empty list.
        return res.Succeeded ? res.Data : Enumerable.Empty<string>().ToList();
    }

    #endregion
}
