/*
 * Backs the main application layout. On start it reads the signed-in username and, if there is
 * one, subscribes to the Fluxor user state and asks UserFacade to fetch that user's info. Each
 * state change then copies the name, id and photo into protected fields. After the first render it
 * reads the access token and sets up a browser timer through JS interop, passing a reference to
 * this component so the script can call ShowRedirectPopup, which revokes the token and shows the
 * redirect popup. Click handlers forward side-menu toggling and sign-out to facades, open the
 * user's profile page, or flip the profile modal flag, and Dispose removes the state subscription.
 */
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.DTOs;
using TelleRel.Provider;
using TelleRel.Store.SideMenuUseCase;
using TelleRel.Store.UserUseCase;
using Fluxor;
using Microsoft.JSInterop;

namespace TelleRel.Shared.Layouts
{
    public class MainLayoutBase
        : FluxorLayout
    {
        /// <summary>
        /// Set by OnUserStateChanged, where a state with no user makes this an empty string rather
        /// than null.
        /// </summary>
        protected string Username = null!;
        protected int? UserId = null;
        /// <summary>
        /// Raised by ShowUserProfile and cleared by OnUserProfileModalClose.
        /// </summary>
        protected bool ProfileModalVisible;
        protected string ImageDataUri = null!;
        [Microsoft.AspNetCore.Components.Inject]
        public NavAuthStateProvider AuthStateProvider { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public TelleRel.Store.UserUseCase.UserFacade UserFacade { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public TelleRel.Store.SideMenuUseCase.SideMenuFacade SideMenuFacade { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public Fluxor.IState<TelleRel.Store.UserUseCase.UserState> UserState { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public Fluxor.IState<TelleRel.Store.SideMenuUseCase.SideMenuState> SideMenuState { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        public INavLocalizer L { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private IJSRuntime JsRuntime { get; set; } = null!;
        [Microsoft.AspNetCore.Components.Inject]
        private IAuthenticationService AuthService { get; set; } = null!;
        [Microsoft.AspNetCore.Components.Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        [Parameter]
        public bool ShowPopup { get; set; } = false;
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            var username = await AuthStateProvider.GetUsernameAsync();
            // Subscribing only for a non-blank username means anonymous visitors never fetch user
            // info, and the profile fields keep their initial values.
            if (!string.IsNullOrWhiteSpace(username))
            {
                UserState.StateChanged += OnUserStateChanged;
                UserFacade.FetchUserInfo(username);
            }
        }
        /// <summary>
        /// ExpiresIn is read as the Unix-seconds time of expiry, and the delay ends ten seconds
        /// before it: an expiry of 12:00:00 local with the clock at 11:59:00 gives 50000 ms. The
        /// DotNetObjectReference lets the script call back into [JSInvokable] methods on this
        /// instance.
        /// </summary>
        private async Task CreateTimer()
        {
            AccessTokenDto? token = await AuthStateProvider.GetAccessTokenAsync();
            // With no token, or with ExpiresIn zero or negative, no timer is created.
            if (token != null && token.ExpiresIn > 0)
            {
                var expDate = DateTimeOffset.FromUnixTimeSeconds(token.ExpiresIn).LocalDateTime;
                var delayMilliseconds = (expDate.AddSeconds(-10) - DateTime.Now).TotalMilliseconds;
                await JsRuntime.InvokeVoidAsync("navigatorInterop.createTimerToCheckToken", delayMilliseconds, DotNetObjectReference.Create(this));
            }
        }
        /// <summary>
        /// Only clears the stored token; this method does not navigate anywhere itself.
        /// </summary>
        public async Task NavigateToLogin()
        {
            await AuthStateProvider.RemoveTokenAsync();
        }
        /// <summary>
        /// Callable from JavaScript through the reference passed in CreateTimer. The token is
        /// revoked before the popup flag is set, and StateHasChanged is needed because the call
        /// arrives from outside Blazor's event handling.
        /// </summary>
        [JSInvokable]
        public async Task ShowRedirectPopup()
        {
            await AuthService.RevokeTokenAsync();
            ShowPopup = true;
            StateHasChanged();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The timer uses JS interop, so it runs after the first render instead of during
            // initialization, and firstRender limits it to one timer per layout instance.
            if (firstRender)
            {
                await CreateTimer();
            }
            await base.OnAfterRenderAsync(firstRender);
        }
        protected void OnToggleClicked()
        {
            // Sends the inverse of the current flag, so an expanded menu (true) is asked to
            // collapse (false).
            SideMenuFacade.ToggleSideMenu(!SideMenuState.Value.ExpandMenu);
        }
        protected void OnSignOutClicked()
        {
            UserFacade.SignOut();
        }
        protected void OnProfileDetailsClicked()
        {
            // A null UserId compares as false here, so nothing happens until user info has
            // arrived. An id of 5 navigates to /authorization/users/5.
            if (UserId > 0)
            {
                NavigationManager.NavigateTo($"/authorization/users/{UserId}");
            }
            StateHasChanged();
        }
        protected void OnUserProfileModalClose()
        {
            ProfileModalVisible = false;
        }
        protected void ShowUserProfile()
        {
            ProfileModalVisible = true;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Detaches the handler added in OnInitializedAsync, so state changes stop calling into
            // a disposed layout.
            UserState.StateChanged -= OnUserStateChanged;
        }
        void OnUserStateChanged(object? sender, EventArgs args)
        {
            Username = UserState.Value.User?.FullName ?? string.Empty;
            UserId = UserState.Value.User?.Id;
            // A missing photo falls back to the default avatar. Otherwise the photo bytes are
            // embedded as a base64 JPEG data URI.
            ImageDataUri = UserState.Value.User?.Photo == null
                ? "/img/default_avatar.png"
                : "data:image/jpeg;base64," + Convert.ToBase64String(UserState.Value.User?.Photo);
            // The frame re-rendered for this change before these fields were set.
            StateHasChanged();
        }
    }
}
