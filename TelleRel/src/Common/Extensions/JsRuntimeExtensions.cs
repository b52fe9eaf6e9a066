/*
 * Reads the ASP.NET Core culture cookie through browser JavaScript and returns the culture name
 * stored in it. When the cookie is missing or blank, it first builds one from the browser language
 * and saves it.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Localization;
using Microsoft.JSInterop;

namespace TelleRel.Common.Extensions
{
    public static class JsRuntimeExtensions
    {
        public static async ValueTask<string> GetCultureCookie(this IJSRuntime jsRuntime)
        {
            var cookieName = CookieRequestCultureProvider.DefaultCookieName;

            var cultureCookie = await jsRuntime.InvokeAsync<string>("navigatorInterop.getCookie", cookieName);
            if (string.IsNullOrWhiteSpace(cultureCookie))
            {
                var browserLanguage = await jsRuntime.InvokeAsync<string>("navigatorInterop.getBrowserLanguage");

                cultureCookie = Uri.EscapeDataString($"c={browserLanguage}|ui={browserLanguage}");

                await jsRuntime.InvokeVoidAsync("navigatorInterop.setCookie", cookieName, cultureCookie);
            }

            // The stored value is URL-escaped "c=xx|ui=xx"; after unescaping, the part before "|"
            // and then the text after "=" are taken, so "c=tr|ui=tr" gives "tr".
            return Uri.UnescapeDataString(cultureCookie).Split("|")[0].Split("=")[1];
        }
    }
}
