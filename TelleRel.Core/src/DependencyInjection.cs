/*
 * Registers the core layer's services: MediatR handlers and FluentValidation validators from this
 * assembly, the validation and authorization pipeline behaviors, per-request authorizers, a scoped
 * unit of work, a SQL Server backed Quartz scheduler with its listener and hosted service, JWT
 * options and user services, and a bounded background queue. AddNavigatorWebCore chains the other
 * Add methods so a host can call it once. Several factories read INavigatorConfiguration from the
 * provider when a service is first resolved, so that configuration must be registered before these
 * services are used.
 */
using System.Collections.Specialized;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using NavSmartLib.Shared.Helpers;
using NavSmartLib.Shared.Helpers.Contracts;
using MiriTec.Shared;
using MiriTec.Shared.Configuration;
using TelleRel.Core.BackgroundTaskQueue;
using TelleRel.Core.Behaviors;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Jwt;
using TelleRel.Core.Scheduler;
using TelleRel.Core.Scheduler.Contracts;
using TelleRel.Core.Scheduler.Listeners;
using TelleRel.Core.Services;
using NavSmartLib.Shared.DataAccess;
using NavSmartLib.Shared.DataAccess.Contracts;
using NavSmartLib.Shared.HttpClients.Services;
using NavSmartLib.Shared.HttpClients.Services.Contracts;
using TelleRel.Core.Authorizers;
using Quartz;
using Quartz.Impl;

using TelleRel.Core.Features.SideMenu.Commands;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Features.User.Queries;

namespace TelleRel.Core;

public static class DependencyInjection
{
    /// <summary>
    /// Each Add step returns the same collection, so the chain registers everything in one pass;
    /// the factory lambdas inside run later, when a service is first resolved.
    /// </summary>
    public static IServiceCollection AddNavigatorWebCore(this IServiceCollection services)
    {

        return services
                .AddMediatR(typeof(DependencyInjection))
                .AddValidatorsFromAssemblyContaining(typeof(DependencyInjection))
                .AddPipelineBehaviors()
                .AddAuthorizers()
                .AddUnitOfWork()
                
                .AddPelveTixShared()
                .AddSchedulerService()
                .AddJwtAuth()
                .AddScoped<ISnapshotService, SnapshotService>()
                .AddScoped<IDateFilterHelper, DateFilterHelper>()
            .AddQueueHostedService();
    }

    public static IServiceCollection AddUnitOfWork(this IServiceCollection services)
    {
        // Scoped, so each scope gets one UnitOfWork built from the configured connection string
        // and ERP database name; the ! only silences the nullable warning and does no runtime
        // check.
        return services.AddScoped<IUnitOfWork>(sp =>
        {
            var navigatorConfiguration = sp.GetRequiredService<INavigatorConfiguration>();

            return new UnitOfWork(navigatorConfiguration.ConnectionString, navigatorConfiguration.ErpDatabaseName!);
        });
    }

    public static IServiceCollection AddPipelineBehaviors(this IServiceCollection services)
    {
        // MediatR runs behaviors in registration order, so ValidationBehavior wraps
        // AuthorizationBehavior and a request is validated before it is authorized; both are open
        // generics applied to every request type.
        return services
            .AddTransient(typeof(IPipelineBehavior<,>), typeof(ValidationBehavior<,>))
            .AddTransient(typeof(IPipelineBehavior<,>), typeof(AuthorizationBehavior<,>));
    }

    public static IServiceCollection AddSchedulerService(this IServiceCollection services)
    {
        // A singleton, so the scheduler factory below attaches the same listener instance that any
        // other consumer resolves.
        services.AddSingleton<IJobListener, DataRefreshJobListener>();
        return services
            .AddSingleton<IScheduler>(serviceProvider =>
            {
                var navigatorConfiguration = serviceProvider.GetRequiredService<INavigatorConfiguration>();

                // Jobs and triggers are stored in the main SQL Server database in tables prefixed
                // QDM_QRTZ_, with JobStoreTX managing its own transactions; up to 10 jobs run at
                // once, clustering is off, and with useProperties false, JobDataMap values go
                // through the configured serializer rather than being kept as strings.
                var schedulerConfigurations = new NameValueCollection
                {
                    {"quartz.serializer.type",  typeof(MigratorSerializer).AssemblyQualifiedName},
                    {"quartz.scheduler.instanceName",  "NavigatorScheduler"},
                    {"quartz.scheduler.instanceId",  "NavigatorSchedulerInstanceId"},
                    {"quartz.threadPool.type",  "Quartz.Simpl.SimpleThreadPool, Quartz"},
                    {"quartz.threadPool.threadCount",  "10"},
                    {"quartz.threadPool.threadPriority",  "Normal"},
                    {"quartz.dataSource.default.connectionString",  navigatorConfiguration.ConnectionString},
                    {"quartz.dataSource.default.provider",  "SqlServer"},
                    {"quartz.jobStore.misfireThreshold",  "60000"}, // 1 minute in milliseconds; Persistent job means if job is suspended and not executed, quartz will put it in misfires queue automatically. So when re-called, it will be executed because of this config
                    {"quartz.jobStore.type",  "Quartz.Impl.AdoJobStore.JobStoreTX, Quartz"},         
                    {"quartz.jobStore.driverDelegateType",  "Quartz.Impl.AdoJobStore.StdAdoDelegate, Quartz"},  
                    {"quartz.jobStore.useProperties",  "false"},                                            
                    {"quartz.jobStore.dataSource",  "default"},
                    {"quartz.jobStore.tablePrefix",  "QDM_QRTZ_"},
                    {"quartz.jobStore.clustered",  "false"},
                    // Not checked while the scheduler is created: a missing database or table shows when it
                    // starts, which SchedulerHostedService logs, and the host runs on.
                    {"quartz.jobStore.performSchemaValidation",  "false"}
                };

                var schedulerFactory = new StdSchedulerFactory(schedulerConfigurations);

                var scheduler = schedulerFactory.GetScheduler().GetAwaiter().GetResult();

                // Set before the scheduler is returned, so every caller sees the job factory built
                // on this provider.
                scheduler.JobFactory = new ServiceCollectionJobFactory(serviceProvider);

                scheduler.ListenerManager.AddJobListener(serviceProvider.GetService<IJobListener>());

                return scheduler;
            })
            .AddSingleton<ISchedulerManager, SchedulerManager>()
            .AddHostedService<SchedulerHostedService>()
            .AddScoped<TelleRel.Core.Scheduler.Jobs.ExcelReportDataRefreshJob>()
            .AddScoped<TelleRel.Core.Scheduler.Jobs.TigerReportDataRefreshJob>();
    }


    public static IServiceCollection AddJwtAuth(this IServiceCollection services)
    {
        return services
            .AddSingleton(sp =>
            {
                var navigatorConfiguration = sp.GetRequiredService<INavigatorConfiguration>();

                // Built once as a singleton; issuer and audience are both the server address.
                return new JwtOptions
                {
                    Issuer = navigatorConfiguration.ServerAddress,
                    Audience = navigatorConfiguration.ServerAddress,
                    ExpiryInSeconds = 1800, // 30 minutes
                    SigningKey = "<jwt-signing-key>"
                };
            })
            .AddScoped<ICurrentUserService, CurrentUserService>()
            .AddScoped<IJwtManager, JwtManager>();
    }

    public static IServiceCollection AddAuthorizers(this IServiceCollection services)
    {
        // Each request type maps to one authorizer: the three web report requests share
        // CanAccessWebReportAuthorizer, while user and group browsing and folder creation or
        // update use OnlyAdminAccessAuthorizer.
        return services
            .AddScoped<IAuthorizer<GetWebReportInfoQuery>, CanAccessWebReportAuthorizer>()
            .AddScoped<IAuthorizer<GetWebReportDataQuery>, CanAccessWebReportAuthorizer>()
            .AddScoped<IAuthorizer<UpdateWebReportCommand>, CanAccessWebReportAuthorizer>()

            .AddScoped<IAuthorizer<GetUserBrowserQuery>, OnlyAdminAccessAuthorizer>()
            .AddScoped<IAuthorizer<GetGroupBrowserQuery>, OnlyAdminAccessAuthorizer>()

            .AddScoped<IAuthorizer<CreateWebFolderCommand>, OnlyAdminAccessAuthorizer>()
            .AddScoped<IAuthorizer<UpdateWebFolderCommand>, OnlyAdminAccessAuthorizer>();
    }

    public static IServiceCollection AddNavClientServices(this IServiceCollection services)
    {
        // Five client service implementations, each scoped so every scope gets its own instances.
        services.AddScoped<IAuthenticationService, AuthenticationService>();
        services.AddScoped<IUserService, UserService>();
        services.AddScoped<IWebReportService, WebReportService>();
        services.AddScoped<IWebFolderService, WebFolderService>();
        services.AddScoped<IWidgetService, WidgetService>();

        return services;
    }

    public static IServiceCollection AddQueueHostedService(this IServiceCollection services)
    {
        // Register the background task queue and service instance
        services.AddSingleton<IBackgroundTaskQueue>(_ =>
        {
            return new MediatRBackgroundTaskQueue(capacity: 50); // Set max queue size to 50
        });
        services.AddHostedService<QueuedHostedService>();
        return services;
    }
}
