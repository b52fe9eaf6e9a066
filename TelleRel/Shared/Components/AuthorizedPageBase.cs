using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using TelleRel.Shared.Layouts;

namespace TelleRel.Shared.Components
{
    /// <summary>A page for signed-in users only, in the main frame.</summary>
    [Authorize]
    [Layout(typeof(MainLayout))]
    public class AuthorizedPageBase : FluxorComponent
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
    }
}
