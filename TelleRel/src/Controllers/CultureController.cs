/*
 * Stores the chosen culture in the standard ASP.NET Core localization cookie, using it for both
 * formatting and UI text, then redirects locally. A null culture leaves the cookie unchanged. The
 * controller is hidden from the API description.
 */
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;
using System.Globalization;

namespace TelleRel.Controllers
{
    [Route("[controller]/[action]")]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CultureController : Controller
    {
        public IActionResult SetCulture(string culture, string redirectUri)
        {
            if (culture != null)
            {
                HttpContext.Response.Cookies.Append(
                    CookieRequestCultureProvider.DefaultCookieName,
                    CookieRequestCultureProvider.MakeCookieValue(new RequestCulture(new CultureInfo(culture), new CultureInfo(culture)))
                );
            }

            // LocalRedirect rejects any redirectUri that is not a local URL.
            return LocalRedirect(redirectUri);
        }
    }
}
