/*
 * Logs in to the bridge service at the configured address, evaluates template workbooks through
 * DorlevelFormulaCalculator and TigerFormulaCalculator, and compares the values in the single data
 * row of Tablo1. The Settings file collection keeps these tests from overlapping with
 * ConfigurationTests, which repoints NAVSMART_CONFIG.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using MiriTec.Shared;
using MiriTec.Shared.Configuration;
using MiriTec.Shared.ExcelFunctions;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Models.BridgeService;
using Xunit;

namespace ExcelFunctions.Tests;

/// <summary>Against the bridge stand-in test.sh starts at the bridge address of its settings file.</summary>
[Collection("Settings file")]
public class BridgeServiceTests
{
    /// <summary>
    /// Resolved through the same AddPelveTixShared registration the application uses, at the time
    /// each test instance is created.
    /// </summary>
    private readonly INavigatorConfiguration _config = new ServiceCollection().AddPelveTixShared().BuildServiceProvider().GetRequiredService<INavigatorConfiguration>();
    private readonly BridgeServiceClient _bridge;

    public BridgeServiceTests()
    {
        _bridge = new BridgeServiceClient(new HttpClient { BaseAddress = new Uri(_config.BridgeServiceAddress) });
    }

    /// <summary>
    /// Each template has exactly one data row, so Single holds. Values come back as text except
    /// where a formula yields a plain number.
    /// </summary>
    private static object[] Values(IFormulaCalculator calculator) => calculator.GetTableTemplate("Rapor", "Tablo1", true).Rows.Single().Cells.Select(c => c.Value).ToArray();

    [Fact]
    public async Task DorlevelCalculatorGetsTheFiguresOfTheErpCompany()
    {
        var settings = _config.DorlevelRestSettings;
        // Companies lists the only company this login opens, and the last formula of the template
        // names another one.
        var login = await _bridge.LoginAsync(new BridgeDorlevelLoginRequest { Username = settings.Username, Password = settings.Password, Language = "TRTR", Platform = "api", Companies = new[] { settings.DatabaseName } });
        var file = Template.Create(("Kod", "120"),
            ("Bakiye", "=CARI_BAKIYE(\"120.001\",\"\",\"\",\"\",\"\",0,\"\",\"\")"),
            ("Borc", "=CARI_BORCTUT(A2,\"01.01.2024\",\"28.02.2024\",\"\",\"\",0,\"\",\"\",\"\",\"\")"),
            ("Alacak", "=MUH_ALACTOP(\"600\",\"699\",\"\",\"\",\"\",\"\",\"\",\"\",\"\",\"\")"),
            ("Giris", "=STOK_GIRMIK(\"ST001\",\"\",\"\",\"\",1,\"\",\"\",2,0,\"\")"),
            ("Portfoy", "=MSENCEK_PORTFOYTUT(\"\",\"\",\"C\",0,\"\",\"\")"),
            ("Kur", "=DOVIZ_SATIS(DATE(2024,2,15),1)"),
            ("Diger", "=CARI_BAKIYE(\"120.001\",\"\",\"\",\"\",\"\",0,\"\",\"DORLEVEL2\")"));

        // The calculator works within the login's session id and bridge instance and is disposed
        // at the end of the test.
        using var calculator = new DorlevelFormulaCalculator(new FakeUnitOfWork(), _bridge, login.Data.SessionId, login.Data.BridgeInstance, file);

        // Decimal expected values are built with ToString so they match the current culture's
        // separator, as the calculator's text does.
        Assert.True(login.Data.IsAdmin);
        // The last company was not opened by the login, so its cell gets no value.
        Assert.Equal(new object[] { "120", 3150.5.ToString(), "2800", 3750.5.ToString(), "50", "1200", 30.3.ToString(), null }, Values(calculator));
    }

    [Fact]
    public async Task TigerCalculatorGetsOrderAndClientFigures()
    {
        var settings = _config.TigerRestSettings;
        var login = await _bridge.LoginAsync(new BridgeLoginRequest { Username = settings.Username, Password = settings.Password, Language = "TRTR", Platform = "api" });
        var file = Template.Create(
            ("Kalan", "=_ORDCALC(1,\"120.001\",DATE(2024,1,1),DATE(2024,12,31),\"\",1,4,0,\"\")"),
            ("Tutar", "=_ORDCALC(1,\"\",DATE(2024,1,1),DATE(2024,12,31),\"ST002\",0,2,0,\"\")"),
            ("Bakiye", "=_CLCALC(1,\"120.001,120.002\",DATE(2024,1,1),DATE(2024,2,29),\"BALANCE\",0,\"\")"));

        using var calculator = new TigerFormulaCalculator(new FakeUnitOfWork(), _bridge, login.Data.SessionId, login.Data.BridgeInstance, file);

        // The _CLCALC result arrives as the number 1700, while the _ORDCALC results arrive as
        // text.
        Assert.Equal(new object[] { "10", "1300", 1700d }, Values(calculator));
    }

    [Fact]
    public async Task AWrongPasswordOrAClosedSessionFails()
    {
        // The Turkish Accept-Language header selects the language of the error message checked
        // below.
        _bridge.SetAcceptLanguageHeader("tr-TR");
        var wrong = await _bridge.LoginAsync(new BridgeLoginRequest { Username = "ayse", Password = "wrong", Platform = "api" });
        Assert.Equal((false, "Kullanıcı adı veya şifre hatalı."), (wrong.Succeeded, wrong.Message));

        var login = await _bridge.LoginAsync(new BridgeDorlevelLoginRequest { Username = "ayse", Password = "ayse1", Platform = "api", Companies = new[] { "DORLEVEL" } });
        Assert.False(login.Data.IsAdmin);
        Assert.True((await _bridge.LogoutAsync(new BridgeLogoutRequest { UserId = login.Data.UserId, Platform = "api" })).Data);
        // A second logout of the same user fails, and the cell evaluated with the closed session
        // gets null.
        Assert.False((await _bridge.LogoutAsync(new BridgeLogoutRequest { UserId = login.Data.UserId, Platform = "api" })).Succeeded);

        var file = Template.Create(("Kur", "=DOVIZ_SATIS(DATE(2024,2,15),1)"));
        using var calculator = new DorlevelFormulaCalculator(new FakeUnitOfWork(), _bridge, login.Data.SessionId, login.Data.BridgeInstance, file);
        Assert.Equal(new object[] { null }, Values(calculator));
    }
}
