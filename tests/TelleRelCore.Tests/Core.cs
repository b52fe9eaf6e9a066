/*
 * Assembles the web core's registrations for tests, with substitutes for the unit of work, the
 * bridge client and the report token client, an in-memory distributed cache, and a localizer that
 * returns keys. A settings file is written and pointed to before any instance exists. The provider
 * is built lazily on first use, and SignIn then puts a signed-in HttpContext in the accessor that
 * the handlers behind Send read, one scope per request.
 */
using System.Security.Claims;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.HttpClients.Erp.Tiger;
using NavSmartLib.Shared.Localization;
using NSubstitute;
using TelleRel.Core;
using TelleRel.Core.ErpReports.Tiger;

namespace TelleRelCore.Tests;

/// <summary>
/// The core as AddNavigatorWebCore joins it, on a settings file whose addresses are 127.0.0.1,
/// with doubles for the data, the distributed cache and the bridge; the web host's localizer and
/// Tiger token client are stood in for too.
/// </summary>
public sealed class Core
{
    /// <summary>
    /// The static constructor runs before the first instance, so the variable is set before
    /// AddNavigatorWebCore reads the settings; the process id keeps parallel test processes from
    /// sharing one file.
    /// </summary>
    static Core()
    {
        var path = Path.Combine(Path.GetTempPath(), $"telle-core-{Environment.ProcessId}.json");
        File.WriteAllText(path, """
            {"SqlServerName":"127.0.0.1,1","DbName":"Navigator","UserName":"sa","Password":"pw","Address":"127.0.0.1",
             "Port":5100,"ErpBridgeServicePort":5101,"ErpType":2,"ErpDatabaseName":"ERP","ErpRestServiceAddress":"http://127.0.0.1:1/","ErpUsername":"erp"}
            """);
        Environment.SetEnvironmentVariable("NAVSMART_CONFIG", path);
    }

    private ServiceProvider _provider;

    public Core()
    {
        Services.AddLogging().AddHttpContextAccessor();
        // Counting before and after isolates exactly the registrations the core adds, which
        // CoreTests resolves one by one.
        var before = Services.Count;
        Services.AddNavigatorWebCore();
        CoreServices = Services.Skip(before).ToList();

        // Added after the core's registrations, so these doubles are the ones resolved when a
        // single service is requested.
        Services.AddSingleton(Bridge).AddSingleton<INavLocalizer, KeyLocalizer>().AddScoped(_ => Uow).AddSingleton(Cache);
        Services.AddSingleton(Substitute.For<ITigerTokenClient>()).AddTransient<TigerAccessTokenHandler>();
        // The report client is registered with its token handler in the pipeline, and that
        // handler's token client is a substitute.
        Services.AddHttpClient<ITigerReportClient, TigerReportClient>().AddHttpMessageHandler<TigerAccessTokenHandler>();
    }

    public IServiceCollection Services { get; } = new ServiceCollection();
    public List<ServiceDescriptor> CoreServices { get; }
    public IUnitOfWork Uow { get; } = Substitute.For<IUnitOfWork>();
    public IBridgeServiceClient Bridge { get; } = Substitute.For<IBridgeServiceClient>();
    public IDistributedCache Cache { get; } = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
    /// <summary>
    /// Built once on first use; registrations added to Services after that are not seen.
    /// </summary>
    public IServiceProvider Provider => _provider ??= Services.BuildServiceProvider();

    /// <summary>The request's user: its claims, as the token carries them, and the token in the Authorization header.</summary>
    public Core SignIn(int userId, bool isAdmin, string accessToken = "")
    {
        // isadmin holds the bool's text, True or False, and the Bearer authentication type makes
        // the identity count as authenticated.
        var claims = new[] { new Claim("userid", userId.ToString()), new Claim("isadmin", isAdmin.ToString()), new Claim("username", $"user{userId}") };
        return SignIn(new ClaimsPrincipal(new ClaimsIdentity(claims, "Bearer")), accessToken);
    }

    public Core SignIn(ClaimsPrincipal user, string accessToken)
    {
        var context = new DefaultHttpContext { User = user };
        // The default empty token still yields a header, Bearer with nothing after it.
        context.Request.Headers.Authorization = $"Bearer {accessToken}";
        // The accessor is a singleton of the built provider, so every later Send sees this context
        // until the next SignIn.
        Provider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        return this;
    }

    public async Task<T> Send<T>(IRequest<T> request)
    {
        // A scope per request gives fresh scoped services each time, but the unit of work double
        // is the same instance in all of them.
        using var scope = Provider.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
    }
}

/// <summary>Gives each key as its own text.</summary>
public class KeyLocalizer : INavLocalizer
{
    /// <summary>
    /// Both indexers ignore their arguments, so asserts compare against the raw resource keys.
    /// </summary>
    public LocalizedString this[string name] => new(name, name);
    public LocalizedString this[string name, params object[] arguments] => new(name, name);
    public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures) => [];
}
