/*
 * Drives the portal over HTTP through a test server shared with the screen tests. It checks the
 * login page and its scripts, the health and culture endpoints, and the token lifecycle: issue
 * through the login bridge, use on a protected endpoint, revoke, and refusal by the token
 * middleware. Bodies are read as the portal's Result wrapper, so both status codes and the
 * wrapper's flags and messages are asserted.
 */
using System.Net;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Mvc.Testing;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using Xunit;

namespace TelleRel.Tests;

/// <summary>
/// The portal as Program starts it, over the settings file of test.sh (NAVSMART_CONFIG: the SQL
/// Server stand-in with the Navigator database and its run data, and the bridge stand-in).
/// </summary>
[Collection(nameof(Portal))]
public class PortalTests
{
    private readonly WebApplicationFactory<Program> _factory;

    public PortalTests(WebApplicationFactory<Program> factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Redirects are not followed, so the culture endpoint's redirect status and Location header
    /// can be checked directly.
    /// </summary>
    private HttpClient Client() => _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

    private static async Task<Result<T>> ReadResult<T>(HttpResponseMessage response) => (await response.Content.ReadAsStringAsync()).FromJson<Result<T>>();

    [Fact]
    public async Task Login_page_is_served_with_the_app_and_its_scripts()
    {
        var client = Client();

        var page = await client.GetAsync("/login");
        var html = await page.Content.ReadAsStringAsync();

        Assert.Equal(HttpStatusCode.OK, page.StatusCode);
        // The marker comment shows the page was rendered for server-side Blazor; the framework and
        // interop scripts must also be reachable without signing in.
        Assert.Contains("<!--Blazor:{\"type\":\"server\"", html);
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("_framework/blazor.server.js")).StatusCode);
        Assert.Contains("createTimerToCheckToken", await client.GetStringAsync("js/navigatorInterop.js"));
    }

    [Fact]
    public async Task Health_answers_without_a_token()
    {
        var response = await Client().GetAsync("api/Health");

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.True((await ReadResult<bool>(response)).Data);
    }

    [Fact]
    public async Task A_wrong_password_gives_the_error_result_of_the_bridge()
    {
        // A wrong password goes to the bridge, whose error comes back as a failed result with a
        // message and a 400 status.
        var response = await Client().PostAsync("api/Auth/Token", Json(new { Username = "admin", Password = "wrong", Language = "TRTR", Companies = new[] { "DORLEVEL" } }));
        var result = await ReadResult<object>(response);

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.False(result.Succeeded);
        Assert.False(string.IsNullOrEmpty(result.Message));
    }

    [Fact]
    public async Task SetCulture_sets_the_culture_cookie_and_redirects()
    {
        var response = await Client().GetAsync("Culture/SetCulture?culture=tr&redirectUri=%2Flogin");

        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("/login", response.Headers.Location?.OriginalString);
        // The cookie value is URL-encoded: %3D is = and %7C is |, so the culture and the UI
        // culture are both tr.
        Assert.Contains(response.Headers.GetValues("Set-Cookie"), c => c.StartsWith(".AspNetCore.Culture=c%3Dtr%7Cuic%3Dtr"));
    }

    [Fact]
    public async Task A_stand_in_user_gets_a_token_that_the_middleware_refuses_once_revoked()
    {
        var client = Client();
        var token = await ReadResult<AccessTokenDto>(await client.PostAsync("api/Auth/Token", Json(new { Username = "admin", Password = "admin1", Language = "TRTR", Companies = new[] { "DORLEVEL" } })));
        Assert.True(token.Succeeded, token.Message);
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token.Data.AccessToken);

        var user = await client.GetAsync("api/Users/ByUsername/admin");
        Assert.Equal(HttpStatusCode.OK, user.StatusCode);
        // The admin user is expected to have id 1.
        Assert.Equal(1, (await ReadResult<UserDto>(user)).Data.Id);

        // Revoke takes the token from the Authorization header. After it, the same token is
        // refused with the revocation message, and it is refused again when the scheme is written
        // in lowercase.
        Assert.True((await ReadResult<bool>(await client.PostAsync("api/Auth/Token/Revoke", null))).Data);

        var refused = await client.GetAsync("api/Users/ByUsername/admin");
        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        Assert.Equal("Token is revoked.", (await ReadResult<string>(refused)).Message);
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer", token.Data.AccessToken);
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("api/Users/ByUsername/admin")).StatusCode);
    }

    [Fact]
    public async Task A_token_the_portal_did_not_issue_is_refused()
    {
        var client = Client();
        // Three dot-separated parts in the shape of a JWT that the portal never issued, so the
        // middleware reports it as not found rather than revoked.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", "a.b.c");

        var refused = await client.GetAsync("api/Users/ByUsername/admin");

        Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        Assert.Equal("Token is not found.", (await ReadResult<string>(refused)).Message);
    }

    private static StringContent Json(object value) => new(value.ToJson(), System.Text.Encoding.UTF8, "application/json");
}
