/*
 * Backs the login page shown inside LoginLayout. On initialization it calls the app facade's
 * GetCurrentCulture and loads the companies offered for selection. On submit it copies the chosen
 * companies and the current culture's language code into the token command and passes it to the
 * user facade to sign in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.Commands.Auth;
using MiriTec.Shared.Configuration;
using TelleRel.Shared.Layouts;
using Fluxor.Blazor.Web.Components;
using TelleRel.Store.AppUseCase;
using Fluxor;
using TelleRel.Store.UserUseCase;


namespace TelleRel.Pages.Login
{
    [Layout(typeof(LoginLayout))]
    public class LoginBase : FluxorComponent
    {
        [Inject]
        public IState<UserState> UserState { get; set; }

        [Inject]
        public IState<AppState> AppState { get; set; }

        [Inject]
        public AppFacade AppFacade { get; set; }

        [Inject]
        public UserFacade UserFacade { get; set; }
        
        [Inject]
        public INavLocalizer L { get; set; }

        [Inject]
        public INavigatorConfiguration NavConfig { get; set; }

        [Inject]
        public IAuthenticationService AuthService { get; set; }

        protected override async Task OnInitializedAsync()
        {
            AppFacade.GetCurrentCulture();
            // Companies stays null until this await completes, and Blazor can render the page
            // while it is pending.
            Companies = await GetCompanies();
            await base.OnInitializedAsync();
        }
        
        public void SubmitForm()
        {
            // An empty selection gives an empty array; only a null list leaves the command's
            // Companies null.
            LoginViewModel.Companies = SelectedCompanies?.ToArray();
            LoginViewModel.Language = AppState.Value.CurrentCulture.BridgeLanguageCode;
            UserFacade.SignIn(LoginViewModel);
        }

        protected void OnCompanySelectionChanged(List<string> selectedItems)
        {
            SelectedCompanies = selectedItems;
        }

        private async Task<List<string>> GetCompanies()
        {
            var companiesResult = await AuthService.GetCompaniesAsync();
            // A failed lookup returns an empty list rather than null, so the page gets no
            // companies instead of a null.
            return companiesResult.Succeeded ? companiesResult.Data : Enumerable.Empty<string>().ToList();
        }

        /// <summary>
        /// Filled by SubmitForm just before each sign-in; the same instance is reused on later
        /// submits.
        /// </summary>
        protected GenerateTokenCommand LoginViewModel = new GenerateTokenCommand();

        protected List<string> SelectedCompanies = new List<string>();
        protected List<string> Companies;
    }
}
