/*
 * Registers the shared services in a dependency-injection container: AddPelveTixShared chains the
 * navigator configuration, the certificate and config-protection helpers as singletons, and then
 * the cache setup.
 */
using Microsoft.Extensions.Caching.SqlServer;
using Microsoft.Extensions.DependencyInjection;
using NavSmartLib.Shared.Cryptography;
using NavSmartLib.Shared.Cryptography.Contracts;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.Helpers.Contracts;
using MiriTec.Shared.Cache;
using MiriTec.Shared.Configuration;

namespace MiriTec.Shared
{
    public static class DependencyInjection
    {
        public static IServiceCollection AddPelveTixShared(this IServiceCollection services) => services
            .AddNavConfig()
            .AddSingleton<ICertificateHelper, CertificateHelper>()
            .AddSingleton<IConfigFileProtectionProvider, ConfigFileProtectionProvider>()
            .AddCache();

        public static IServiceCollection AddNavConfig(this IServiceCollection services) =>
            services.AddSingleton<INavigatorConfiguration, NavigatorConfiguration>();

        public static IServiceCollection AddCache(this IServiceCollection services)
        {
            // The SQL Server distributed cache is added with an empty options delegate, because
            // its settings come from ConfigureSqlServerCacheOptions, which the options system
            // applies when the options are resolved.
            services.AddDistributedSqlServerCache(options => { });
            services.ConfigureOptions<ConfigureSqlServerCacheOptions>();
            services.AddSingleton<INavigatorCache, NavigatorCache>();

            return services;
        }
    }
}
