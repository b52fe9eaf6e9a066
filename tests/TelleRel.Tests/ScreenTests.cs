/*
 * Renders the portal's Blazor screens with bUnit and drives them against a portal running in
 * memory. The xUnit collection Portal shares one WebApplicationFactory across these tests. Screens
 * signs a run-data user in through api/Auth/Token and builds a BunitContext with the portal's
 * configuration and JWT manager and the client-side services. Its NavClient sends every request to
 * the test server with that user's token, and the Fluxor store is initialized before anything is
 * rendered. Each test renders a component and clicks through InvokeAsync on the renderer. It then
 * polls with Shows or WaitFor, for up to 20 s, because the data arrive asynchronously.
 */
using System.Globalization;
using System.Net;
using Bunit;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Server.ProtectedBrowserStorage;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.SqlClient;
using Microsoft.Extensions.DependencyInjection;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.Extensions;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.Commands.UserProfile;
using NavSmartLib.Shared.Models.DTOs;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Common.Extensions;
using TelleRel.Core;
using TelleRel.Core.Jwt;
using TelleRel.Pages.Dashboard;
using TelleRel.Pages.Favorite;
using TelleRel.Pages.Home;
using TelleRel.Pages.Login;
using TelleRel.Pages.Users;
using TelleRel.Pages.WebReports;
using TelleRel.Shared.Components.Popups.UserProfile;
using TelleRel.Shared.Layouts;
using TelleRel.Store.UserUseCase;
using Xunit;

namespace TelleRel.Tests;

/// <summary>
/// The screens rendered with bUnit on the portal's own registrations (localizer, Fluxor store and
/// facades, the web API services), their API client talking to the portal under test as a run-data
/// user (test.sh: the SQL Server stand-in with run-data.sql and run-snapshots.sql, and the bridge
/// stand-in).
/// </summary>
[Collection(nameof(Portal))]
public class ScreenTests
{
    private readonly WebApplicationFactory<Program> _factory;

    /// <summary>
    /// The collection fixture supplies the factory, so every test in the collection talks to the
    /// same running portal.
    /// </summary>
    public ScreenTests(WebApplicationFactory<Program> factory)
    {
        _factory = factory;
    }

    private async Task<string> Token(string user)
    {
        // The run data pair each user with the password of their name followed by "1", so ayse
        // signs in with "ayse1".
        var response = await _factory.CreateClient().PostAsync("api/Auth/Token",
            new StringContent(new { Username = user, Password = user + "1", Language = "TRTR", Companies = new[] { "DORLEVEL" } }.ToJson(), System.Text.Encoding.UTF8, "application/json"));
        return (await response.Content.ReadAsStringAsync()).FromJson<Result<AccessTokenDto>>().Data.AccessToken;
    }

    /// <summary>
    /// A null user gets no token, which the sign-in screen needs. The optional delegate can add
    /// registrations after the defaults, before the store is initialized.
    /// </summary>
    private async Task<BunitContext> Screens(string user, Action<IServiceCollection> more = null)
    {
        var context = new BunitContext();
        // In Loose mode, JavaScript calls that were not set up return defaults instead of failing
        // the render.
        context.JSInterop.Mode = JSRuntimeMode.Loose;
        var token = user == null ? null : await Token(user);
        context.Services.AddLogging().AddDataProtection();
        context.Services.AddScoped<ProtectedLocalStorage>();
        context.Services.AddSingleton(_factory.Services.GetRequiredService<INavigatorConfiguration>());
        // The JWT manager comes from a scope of the portal's own services, so tokens match the
        // portal's settings.
        context.Services.AddSingleton(_factory.Services.CreateScope().ServiceProvider.GetRequiredService<IJwtManager>());
        context.Services.AddNavLocalization().AddBlazorDependencies().AddNavClientServices();
        // Each scope gets a client on the in-memory test server that carries this context's token,
        // or none.
        context.Services.AddScoped<INavClient>(_ => new NavClient(_factory.CreateClient(), _factory.Server.BaseAddress.ToString()) { AuthenticationToken = token });
        more?.Invoke(context.Services);
        // The store is initialized only after every registration, including any extra ones, so the
        // screens find their states.
        await context.Services.GetRequiredService<IStore>().InitializeAsync();
        return context;
    }

    /// <summary>
    /// The assertion is retried until the markup holds the text or 20 s pass.
    /// </summary>
    private static void Shows<T>(IRenderedComponent<T> screen, string text) where T : IComponent =>
        screen.WaitForAssertion(() => Assert.Contains(text, screen.Markup), TimeSpan.FromSeconds(20));

    // Report ids of the run data: 1 Cari Hesap Bakiyeleri (60 rows), 2 Kasa Özeti, 3 Satış Özeti,
    // 4 pivot table, 5 pivot chart, 6 chart, 7 query table; folder 2 Finans, 4 Grafikler; user 2 ayse,
    // group 2 Finans Ekibi (ayse, who sees the first two reports).
    [Theory]
    [InlineData(typeof(Home), null, 0, "Bölge Satışları")]
    [InlineData(typeof(ReportList), null, 0, "Bölge Satış Grafiği")]
    [InlineData(typeof(ReportList), "FolderId", 4, "Satış Sorgusu")]
    [InlineData(typeof(Report), "ReportId", 1, "Müşteri 1<")]
    [InlineData(typeof(Report), "ReportId", 4, "Marmara")]
    [InlineData(typeof(Report), "ReportId", 5, "Dolap")]
    [InlineData(typeof(Report), "ReportId", 6, "Sandalye")]
    [InlineData(typeof(Report), "ReportId", 7, "Akdeniz")]
    [InlineData(typeof(Embed), "ReportId", 2, "Tahsilat")]
    [InlineData(typeof(UserBrowser), null, 0, "ayse@dorlevel.local")]
    [InlineData(typeof(GroupBrowser), null, 0, "Finans Ekibi")]
    [InlineData(typeof(GroupCard), "GroupId", 2, "Cari Hesap Bakiyeleri")]
    public async Task Each_screen_shows_what_the_portal_gives_the_admin(Type page, string parameter, int value, string text)
    {
        await using var screens = await Screens("admin");

        // The component is built by type with the builder, so each InlineData row can name any
        // page and parameter as data.
        var screen = screens.Render(builder =>
        {
            builder.OpenComponent(0, page);
            // Rows whose parameter is null render the page without any attribute.
            if (parameter != null) builder.AddAttribute(1, parameter, value);
            builder.CloseComponent();
        });

        Shows(screen, text);
        // No "Hata:" text in the markup means the screen rendered without showing an error.
        Assert.DoesNotContain("Hata:", screen.Markup);
    }

    [Fact]
    public async Task A_users_page_lists_that_users_reports_and_favourites_list_the_users_own()
    {
        await using var screens = await Screens("admin");
        // Loads the admin into the user store, as the main frame does, before the card is
        // rendered.
        await FrameUser(screens, "admin");

        // User 2 is ayse, whose group sees reports 1 and 2, so Kasa Özeti appears and Satış Özeti
        // does not.
        var user = screens.Render<UserDetailsCard>(p => p.Add(c => c.UserId, 2));
        Shows(user, "Kasa Özeti");
        Assert.DoesNotContain("Satış Özeti", user.Markup);

        await using var ayse = await Screens("ayse");
        var favourites = ayse.Render<Favorites>();
        Shows(favourites, "Cari Hesap Bakiyeleri");
        // Ayse's favourites hold report 1 but not report 2, even though she sees both.
        Assert.DoesNotContain("Kasa Özeti", favourites.Markup);
    }

    [Fact]
    public async Task The_report_list_follows_its_folder()
    {
        await using var screens = await Screens("admin");

        var list = screens.Render<ReportList>(p => p.Add(c => c.FolderId, 4));
        Shows(list, "Bölge Satışları");
        // Rendering again with folder 2 reuses the component, so the list has to reload rather
        // than keep folder 4's rows.
        list.Render(p => p.Add(c => c.FolderId, 2));

        Shows(list, "Kasa Özeti");
        Assert.DoesNotContain("Bölge Satışları", list.Markup);
    }

    /// <summary>
    /// A button is found by its trimmed text, or, when an icon class is given, by a span with that
    /// class. First throws if no button matches.
    /// </summary>
    private static AngleSharp.Dom.IElement Button<T>(IRenderedComponent<T> screen, string text, string icon = null) where T : IComponent =>
        screen.FindAll("button").First(b => icon == null ? b.TextContent.Trim() == text : b.QuerySelector("span." + icon) != null);

    /// <summary>
    /// Counts only the body rows of the grid in the card.
    /// </summary>
    private static int Rows<T>(IRenderedComponent<T> screen) where T : IComponent => screen.FindAll(".card-body tbody tr").Count;

    [Fact]
    public async Task The_report_grid_pages_sorts_and_filters_through_the_portal()
    {
        await using var screens = await Screens("admin");
        var report = screens.Render<Report>(p => p.Add(c => c.ReportId, 1));
        // The trailing "<" stops "Müşteri 1" from also matching "Müşteri 10" and the other longer
        // names.
        Shows(report, "Müşteri 1<");

        await report.InvokeAsync(() => Button(report, "›").Click());
        // Of the 60 rows, the second page begins at Müşteri 51, the row after the first fifty.
        Shows(report, "Müşteri 51<");

        await report.InvokeAsync(() => report.FindAll("thead a").First(a => a.TextContent.Contains("Cari Adı")).Click());
        // Sorting by name compares text, so the order runs Müşteri 1, Müşteri 10 and so on, which
        // puts Müşteri 10 in the second row.
        report.WaitForAssertion(() => Assert.Contains("Müşteri 10", report.FindAll(".card-body tbody tr")[1].TextContent), TimeSpan.FromSeconds(20));

        await report.InvokeAsync(() => report.FindAll("thead input")[1].Change("Müşteri 5"));
        // The column filter "Müşteri 5" matches Müşteri 5 and Müşteri 50 to 59, which makes 11
        // rows.
        report.WaitForAssertion(() => Assert.Equal(11, Rows(report)), TimeSpan.FromSeconds(20));
    }

    [Fact]
    public async Task The_filter_popup_applies_a_filter_and_cancels()
    {
        await using var screens = await Screens("admin");
        var report = screens.Render<Report>(p => p.Add(c => c.ReportId, 1));
        Shows(report, "Müşteri 1<");

        await report.InvokeAsync(() => Button(report, null, "le-filter").Click());
        Shows(report, "Filtreyi İptal Et");
        await report.InvokeAsync(() => Button(report, "Filtreyi İptal Et").Click());
        // Cancelling removes the popup from the markup.
        Assert.Empty(report.FindAll(".nav-popup-filter"));

        await report.InvokeAsync(() => Button(report, null, "le-filter").Click());
        report.WaitForAssertion(() => Assert.True(report.FindAll(".filterGrid tbody tr").Count > 1), TimeSpan.FromSeconds(20));
        await report.InvokeAsync(() => report.FindAll(".filterGrid tbody tr")[1].QuerySelector("button").Click());
        // Each call queries the select again, because every render replaces the elements.
        AngleSharp.Dom.IElement Select(int i) => report.FindAll(".filterGrid tbody tr")[1].QuerySelectorAll("select")[i];
        // Options are chosen by their visible text, and Change is given that option's value
        // attribute.
        await report.InvokeAsync(() => Select(0).Change(Select(0).QuerySelectorAll("option").First(o => o.TextContent == "=").GetAttribute("value")));
        await report.InvokeAsync(() => Select(1).Change(Select(1).QuerySelectorAll("option").First(o => o.TextContent == "Müşteri 5").GetAttribute("value")));
        await report.InvokeAsync(() => report.FindAll(".filterGrid tbody tr")[1].QuerySelector("button").Click());
        await report.InvokeAsync(() => Button(report, "Filtreyi Uygula").Click());

        // The "=" condition keeps only the exact name, one row, where the column filter above kept
        // 11.
        report.WaitForAssertion(() => Assert.Equal(1, Rows(report)), TimeSpan.FromSeconds(20));
        Assert.Contains("Müşteri 5<", report.Markup);
    }

    [Fact]
    public async Task A_pivot_filter_on_a_decimal_keeps_it_whole_in_a_comma_decimal_culture()
    {
        // The extra row goes straight into report 4's snapshot table through the portal's snapshot
        // connection string.
        var snapshots = _factory.Services.GetRequiredService<INavigatorConfiguration>().SnapshotDatabaseConnectionString;
        void Sql(string sql)
        {
            using var connection = new SqlConnection(snapshots);
            connection.Open();
            new SqlCommand(sql, connection).ExecuteNonQuery();
        }
        Sql("INSERT INTO [LMN_SNAPSHOT_4] VALUES (N'Karadeniz', N'Masa', '2024-07-01T00:00:00', 1234.5)");
        var culture = CultureInfo.CurrentCulture;
        // The culture is switched before Screens, so the whole render runs with a comma as the
        // decimal separator.
        CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
        try
        {
            await using var screens = await Screens("admin");
            var report = screens.Render<Report>(p => p.Add(c => c.ReportId, 4));
            Shows(report, "Karadeniz");

            await report.InvokeAsync(() => Button(report, null, "le-filter").Click());
            Shows(report, "Filtreyi Uygula");
            // The popup is made on opening and takes the pivot choices from the store once it has
            // read its report, which renders it again: a choice made before that would be lost.
            var popup = report.FindComponent<TelleRel.Shared.Components.Popups.Filter.Filter>();
            popup.WaitForState(() => popup.RenderCount >= 2, TimeSpan.FromSeconds(20));
            await report.InvokeAsync(() => Button(report, "Tutar").Click());
            // The value list must show 1234.5 whole, with its point intact.
            report.WaitForAssertion(() => Assert.Contains(report.FindAll("li"), li => li.TextContent.Trim() == "1234.5"), TimeSpan.FromSeconds(20));
            await report.InvokeAsync(() => report.FindAll("li").First(li => li.TextContent.Trim() == "1234.5").Click());
            await report.InvokeAsync(() => Button(report, "Filtreyi Uygula").Click());

            // Only Karadeniz is left once the filter on 1234.5 is applied, so the decimal held its
            // value through the filter.
            report.WaitForAssertion(() => Assert.True(report.Markup.Contains("Karadeniz") && !report.Markup.Contains("Marmara")), TimeSpan.FromSeconds(20));
        }
        finally
        {
            // The culture and the added row are both put back even when the test fails, so other
            // tests still see report 4's original data.
            CultureInfo.CurrentCulture = culture;
            Sql("DELETE FROM [LMN_SNAPSHOT_4] WHERE [Bolge] = N'Karadeniz'");
        }
    }

    [Fact]
    public async Task The_star_adds_a_report_to_the_favourites_and_takes_it_out()
    {
        await using var screens = await Screens("admin");
        var home = screens.Render<Home>();
        Shows(home, "Kasa Özeti");
        // Every link titled Kasa Özeti is counted, so adding a favourite shows up as one more
        // link.
        int Count() => home.FindAll("a").Count(a => a.TextContent.Trim() == "Kasa Özeti");
        var shown = Count();
        // The last row with Kasa Özeti holds the star, and it is found again on each call because
        // the page re-renders.
        AngleSharp.Dom.IElement Star() => home.FindAll("tr").Last(r => r.TextContent.Contains("Kasa Özeti")).QuerySelector("button");

        // Found and clicked in one renderer turn: the home page re-renders as its lists arrive.
        await home.InvokeAsync(() => Star().Click());
        // The favourite was added when one more link appears.
        home.WaitForAssertion(() => Assert.Equal(shown + 1, Count()), TimeSpan.FromSeconds(20));
        // The star's list is reloaded apart from the favourites: the second click must see it starred.
        home.WaitForAssertion(() => Assert.Contains("oi-star", Star().OuterHtml), TimeSpan.FromSeconds(20));
        await home.InvokeAsync(() => Star().Click());
        // The second click takes it out again, and the count returns to where it started.
        home.WaitForAssertion(() => Assert.Equal(shown, Count()), TimeSpan.FromSeconds(20));
    }

    [Fact]
    public async Task Sign_in_refuses_a_blank_username_and_shows_the_bridges_answer_to_a_wrong_password()
    {
        await using var screens = await Screens(null);
        // The browser language answers "tr", so the page's messages are the Turkish ones checked
        // below.
        screens.JSInterop.Setup<string>("navigatorInterop.getBrowserLanguage").SetResult("tr");
        var login = screens.Render<Login>();

        await login.InvokeAsync(() => Button(login, "Giriş Yap").Click());
        // With both fields empty, the page shows the username message.
        Shows(login, "Kullanıcı adını girin.");

        await login.InvokeAsync(() => login.FindAll("input")[0].Change("admin"));
        await login.InvokeAsync(() => login.FindAll("input")[1].Change("wrong"));
        await login.InvokeAsync(() => Button(login, "Giriş Yap").Click());
        // With a wrong password, the page shows the answer to the failed sign-in.
        Shows(login, "Kullanıcı adı veya şifre hatalı.");
    }

    /// <summary>
    /// True when the client's token can no longer fetch ayse's own user record.
    /// </summary>
    private static async Task<bool> Refused(BunitContext screens) =>
        !(await screens.Services.GetRequiredService<INavClient>().GetAsync<UserDto>("api/Users/ByUsername/ayse")).Succeeded;

    [Fact]
    public async Task The_user_menu_signs_out_and_the_expiry_popup_leaves_a_revoked_token()
    {
        await using var screens = await Screens("ayse");
        var layout = screens.Render<MainLayout>(p => p.Add(l => l.Body, "<p>sayfa</p>"));
        Shows(layout, "Favoriler");

        await layout.InvokeAsync(() => layout.Find(".btn-group button").Click());
        await layout.InvokeAsync(() => layout.FindAll("a").First(a => a.TextContent == "Çıkış Yap").Click());
        // Signing out happens asynchronously, so the test polls until the portal refuses the
        // token.
        await WaitFor(() => Refused(screens));

        await using var again = await Screens("ayse");
        var expiring = again.Render<MainLayout>(p => p.Add(l => l.Body, "<p>sayfa</p>"));
        // A new context with a fresh token calls the expiry popup directly, without waiting for a
        // real expiry.
        await expiring.InvokeAsync(() => expiring.Instance.ShowRedirectPopup());
        Shows(expiring, "Oturum Süresi Doldu");
        // The token of that context is refused once the popup has been shown.
        Assert.True(await Refused(again));
    }

    /// <summary>What the main frame does first: the signed-in user's name and photo into the user store.</summary>
    private static async Task<IState<UserState>> FrameUser(BunitContext screens, string user)
    {
        var state = screens.Services.GetRequiredService<IState<UserState>>();
        // The fetch goes through the store, so the test polls for its result instead of awaiting
        // it.
        screens.Services.GetRequiredService<UserFacade>().FetchUserInfo(user);
        await WaitFor(() => state.Value.User != null);
        return state;
    }

    [Fact]
    public async Task A_saved_photo_shows_in_the_profile_popup_which_removes_it()
    {
        await using var screens = await Screens("ayse");
        var user = await FrameUser(screens, "ayse");
        // The three bytes 1, 2 and 3 are saved as the photo, and their base64 form is "AQID".
        screens.Services.GetRequiredService<UserFacade>().SaveProfile(new SaveUserProfileCommand { Photo = [1, 2, 3] });
        await WaitFor(() => user.Value.User.Photo != null);

        var popup = screens.Render<UserProfileModal>(p => p.Add(m => m.PopupVisible, true));
        Shows(popup, "data:image/jpeg;base64,AQID");
        await popup.InvokeAsync(() => Button(popup, "Fotoğrafı Kaldır").Click());
        await popup.InvokeAsync(() => Button(popup, "Kaydet").Click());

        // The removed photo is checked both in the store and in the portal's record for ayse.
        await WaitFor(() => user.Value.User.Photo == null);
        Assert.Null((await screens.Services.GetRequiredService<INavClient>().GetAsync<UserDto>("api/Users/ByUsername/ayse")).Data.Photo);
    }

    /// <summary>
    /// A synchronous condition is wrapped as an already-completed task.
    /// </summary>
    private static Task WaitFor(Func<bool> condition) => WaitFor(() => Task.FromResult(condition()));

    private static async Task WaitFor(Func<Task<bool>> condition)
    {
        // 200 tries, 100 ms apart, give about the same 20 s that Shows waits.
        for (var i = 0; i < 200; i++)
        {
            if (await condition()) return;
            await Task.Delay(100);
        }
        Assert.Fail("The condition did not come true within 20 s.");
    }

    [Fact]
    public async Task The_sample_dashboard_shows_the_orders_its_service_answers()
    {
        var handler = new OrdersHandler("""{"Items":[{"ShipCity":"Lyon","ShipCountry":"France","UnitPrice":12.5,"Quantity":4,"ProductName":"Chai"}],"Count":1}""");
        // The named DashboardClient gets this handler as its primary handler, so the dashboard's
        // orders come from the JSON above instead of the network.
        await using var screens = await Screens("admin", services => services.AddHttpClient("DashboardClient").ConfigurePrimaryHttpMessageHandler(() => handler));

        var dashboard = screens.Render<SampleDashboard>();

        Shows(dashboard, "Rapor 04");
        // The product and country of the single order appear in the dashboard.
        Assert.Contains("Chai", dashboard.Markup);
        Assert.Contains("France", dashboard.Markup);
    }

    /// <summary>The orders service of the sample dashboard, answering every request with the same orders.</summary>
    private class OrdersHandler(string json) : HttpMessageHandler
    {
        /// <summary>
        /// Every request gets a new response with status 200 and the same JSON body.
        /// </summary>
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json) });
    }
}

/// <summary>One portal for the test classes: its scheduler's name may stand only once in the process.</summary>
[CollectionDefinition(nameof(Portal))]
public class Portal : ICollectionFixture<WebApplicationFactory<Program>>
{
}
