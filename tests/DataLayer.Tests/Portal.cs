using System.Security.Claims;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using MiriTec.Shared.Configuration;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.Localization;
using NavSmartLib.Shared.Models.WrapperModels;
using NSubstitute;
using TelleRel.Core;
using TelleRel.Core.Scheduler.Contracts;

namespace DataLayer.Tests;

/// <summary>
/// The core as AddNavigatorWebCore joins it, with the real UnitOfWork on the SQL Server stand-in
/// that test.sh starts (NAVSMART_CONFIG) and on the database test.sh makes there as NavSmartConfig
/// makes it (the schema script, batch by batch), filled with the run data. The bridge client talks
/// to the bridge stand-in as the web host joins it; the scheduler is a double that
/// accepts every job.
/// </summary>
public static class Portal
{
    public static readonly ISchedulerManager Scheduler = Substitute.For<ISchedulerManager>();
    static readonly ServiceProvider Provider;

    static Portal()
    {
        var services = new ServiceCollection().AddLogging().AddHttpContextAccessor().AddNavigatorWebCore();
        services.AddSingleton<INavLocalizer, KeyLocalizer>().AddSingleton(Scheduler).AddSingleton<IBridgeServiceClient>(sp =>
            new BridgeServiceClient(new HttpClient { BaseAddress = new Uri(sp.GetRequiredService<INavigatorConfiguration>().BridgeServiceAddress) }));
        Provider = services.BuildServiceProvider();
        Scheduler.AddCronJobAsync(default!, default).ReturnsForAnyArgs(new SuccessResult<bool>(true));
        Scheduler.AddOneTimeJobAsync(default!, default).ReturnsForAnyArgs(new SuccessResult<bool>(true));
        Scheduler.DeleteJobAsync(default!, default).ReturnsForAnyArgs(new SuccessResult<bool>(true));
    }

    /// <summary>Sends the request as the signed-in user (its token's claims), in a scope of its own.</summary>
    public static async Task<T> Send<T>(int userId, bool isAdmin, IRequest<T> request)
    {
        var claims = new[] { new Claim("userid", userId.ToString()), new Claim("isadmin", isAdmin.ToString()), new Claim("username", $"user{userId}") };
        Provider.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, "Bearer")) };
        using var scope = Provider.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
    }

    public static T Get<T>() where T : notnull => Provider.GetRequiredService<T>();

    public static Task<T> Admin<T>(IRequest<T> request) => Send(1, true, request);

    public static Task<T> Ayse<T>(IRequest<T> request) => Send(2, false, request);
}

/// <summary>Gives each key as its own text.</summary>
public class KeyLocalizer : INavLocalizer
{
    public LocalizedString this[string name] => new(name, name);
    public LocalizedString this[string name, params object[] arguments] => new(name, name);
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) => [];
}
