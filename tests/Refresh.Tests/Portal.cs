using System.Security.Claims;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using TelleRel;

namespace Refresh.Tests;

/// <summary>
/// The portal as Program starts it (its scheduler and report queue running) over the settings file
/// of test.sh (NAVSMART_CONFIG: the SQL Server stand-in with the Navigator database and its run
/// data, the bridge and Tiger REST stand-ins); and Bare, the portal's services as Startup joins
/// them, with nothing started.
/// </summary>
public static class Portal
{
    static readonly IServiceProvider Services = new WebApplicationFactory<Program>().Services;

    public static readonly IServiceProvider Bare = Join();

    static IServiceProvider Join()
    {
        var services = new ServiceCollection().AddLogging();
        new Startup().ConfigureServices(services);
        return services.BuildServiceProvider();
    }

    /// <summary>Sends the request as admin (user 1, the admin group), in a scope of its own.</summary>
    public static async Task<T> Admin<T>(IRequest<T> request)
    {
        var claims = new[] { new Claim("userid", "1"), new Claim("isadmin", "True"), new Claim("username", "admin") };
        Get<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(claims, "Bearer")) };
        using var scope = Services.CreateScope();
        return await scope.ServiceProvider.GetRequiredService<IMediator>().Send(request);
    }

    public static T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    public static IServiceScope Scope() => Services.CreateScope();
}
