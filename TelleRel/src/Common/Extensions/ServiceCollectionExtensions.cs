/*
 * Extension methods that register the application's services in the DI container. Each returns the
 * same collection, so calls can be chained from startup. They cover request localization, Blazor
 * authentication state, Fluxor stores and facades, two authentication schemes, HTTP clients for
 * the navigator server, the bridge service and the Tiger REST API, and Swagger generation. Several
 * factories resolve INavigatorConfiguration when a client is first created, so that service must
 * also be registered in the container.
 */
using Fluxor;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using Microsoft.OpenApi.Models;
using NavSmartLib.Shared.HttpClients;
using NavSmartLib.Shared.HttpClients.Erp.Tiger;
using NavSmartLib.Shared.Localization;
using MiriTec.Shared.Configuration;
using TelleRel.Configuration;
using TelleRel.Core.ErpReports.Tiger;
using TelleRel.Provider;
using TelleRel.Shared.Components.NavAlert;
using TelleRel.Store.AppUseCase;
using TelleRel.Store.ModalUseCase;
using TelleRel.Store.NavigatedItemUseCase;
using TelleRel.Store.SideMenuUseCase;
using TelleRel.Store.UserUseCase;
using TelleRel.Store.WebReportUseCase;
using System;
using System.IO;
using System.Net.Http;
using TelleRel.Common.Swagger;

namespace TelleRel.Common.Extensions
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddNavLocalization(this IServiceCollection services)
        {
            services.AddLocalization(o => o.ResourcesPath = "Resources");

            services.Configure<RequestLocalizationOptions>(options =>
            {
                // Turkish is both the only supported culture and the default, so a request for any
                // other culture falls back to tr.
                var supportedCultures = new[]
                {
                    new System.Globalization.CultureInfo("tr"),
                };
                options.DefaultRequestCulture = new RequestCulture("tr");
                options.SupportedCultures = supportedCultures;
                options.SupportedUICultures = supportedCultures;
            });

            services.AddScoped<INavLocalizer, NavLocalizer>();

            return services;
        }

        public static IServiceCollection AddBlazorDependencies(this IServiceCollection services)
        {
            services.AddScoped<NavAuthStateProvider>();
            // The factory hands out the scoped NavAuthStateProvider itself, so code that injects
            // either type within a scope shares one instance and sees the same authentication
            // changes.
            services.AddScoped<AuthenticationStateProvider>(provider => provider.GetRequiredService<NavAuthStateProvider>());

            services.AddFluxor(o =>
            {
                // Fluxor finds its features, reducers and effects by scanning the assembly that
                // contains Startup; UseRouting adds its routing feature so that navigation state
                // is kept in the store.
                o.ScanAssemblies(typeof(Startup).Assembly);
                o.UseRouting();
            });

            services.AddScoped<AppFacade>();
            services.AddScoped<SideMenuFacade>();
            services.AddScoped<UserFacade>();
            services.AddScoped<WebReportFacade>();
            services.AddScoped<NavigatedItemFacade>();
            services.AddScoped<ModalFacade>();
            services.AddScoped<NavAlertService>();

            return services;
        }

        public static IServiceCollection AddNavAuthentication(this IServiceCollection services)
        {
            // Passing "Bearer" here makes JWT bearer the default scheme; AddJwtBearer gets no
            // inline settings, because ConfigureJwtBearerOptions supplies its options through DI.
            services.AddAuthentication("Bearer")
            .AddJwtBearer();
            services.ConfigureOptions<ConfigureJwtBearerOptions>();

            // This second call adds the "Internal" scheme without changing the default, so only
            // endpoints that name "Internal" use InternalAuthenticationHandler.
            services.AddAuthentication()
                .AddScheme<InternalAuthenticationSchemeOptions, InternalAuthenticationHandler>
                ("Internal", o => { });

            return services;
        }

        public static IServiceCollection AddNavHttpClient(this IServiceCollection services)
        {
            services.AddHttpClient(WebConstants.NavHttpClient)
                .ConfigurePrimaryHttpMessageHandler(serviceProvider =>
                {
                   var navConfig = serviceProvider.GetRequiredService<INavigatorConfiguration>(); 
                   return new NavClientHandler(navConfig.Certificate).GetHandler();
                });

            services.AddScoped<INavClient>(serviceProvider =>
            {
                var httpClientFactory = serviceProvider.GetRequiredService<IHttpClientFactory>();
                var httpClient = httpClientFactory.CreateClient(WebConstants.NavHttpClient);
                var navConfig = serviceProvider.GetRequiredService<INavigatorConfiguration>();
                // Each scope gets its own NavClient, built on a factory-created HttpClient and the
                // configured server address.
                return new NavClient(httpClient, navConfig.ServerAddress);
            });
            services.AddScoped<IBridgeServiceClient>(sp =>
            {
                var navConfig = sp.GetRequiredService<INavigatorConfiguration>();
                var httpClientFactory = sp.GetRequiredService<IHttpClientFactory>();
                // The factory returns a new HttpClient on each call, so setting BaseAddress and
                // Accept headers here affects only this BridgeServiceClient instance.
                var httpClient = httpClientFactory.CreateClient("BridgeServiceClient");
                httpClient.BaseAddress = new Uri(navConfig.BridgeServiceAddress);
                httpClient.DefaultRequestHeaders.Accept.Clear();
                httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                return new BridgeServiceClient(httpClient);
            });

            return services;
        }

        public static IServiceCollection AddTigerRestClient(this IServiceCollection services)
        {
            // As a singleton, the token client and its HttpClient are created once, on first
            // resolve, and TigerRestSettings are read only at that point.
            services.AddSingleton<ITigerTokenClient>(sp =>
            {
                var navConfig = sp.GetRequiredService<INavigatorConfiguration>();
                var httpClientFactory = sp.GetRequiredService<IHttpClientFactory>();
                var httpClient = httpClientFactory.CreateClient("TigerTokenClient");
                return new TigerTokenClient(httpClient, navConfig.TigerRestSettings);
            });

            services.AddTransient<TigerAccessTokenHandler>();
            // Requests made by the typed TigerReportClient pass through TigerAccessTokenHandler
            // first; the handler is registered as transient above so the factory can resolve it
            // for each pipeline.
            services.AddHttpClient<ITigerReportClient, TigerReportClient>().AddHttpMessageHandler<TigerAccessTokenHandler>();

            return services;
        }

        public static IServiceCollection AddSwagger(this IServiceCollection services)
        {
            services.AddSwaggerGen(c =>
            {
                c.SwaggerDoc("v1", new OpenApiInfo { Title = "Mind Navigator Web API", Version = "v1" });

                // Swagger UI shows a Bearer input that sends the entered value in the
                // Authorization header.
                c.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme
                {
                    Name = "Authorization",
                    Description = "JWT Authorization header using the Bearer scheme. Example: \"Bearer {token}\"",
                    Type = SecuritySchemeType.ApiKey,
                    Scheme = "Bearer",
                    BearerFormat = "JWT",
                    In = ParameterLocation.Header
                });

                // This requirement references the Bearer definition with no scopes and applies it
                // to every operation.
                c.AddSecurityRequirement(new OpenApiSecurityRequirement
                    {
                        {
                            new OpenApiSecurityScheme
                            {
                                Reference = new OpenApiReference
                                {
                                    Type = ReferenceType.SecurityScheme,
                                    Id = "Bearer"
                                }
                            },
                            new string[] { }
                        }
                });

                // The XML documentation file must sit in the app's base directory and be named
                // after the executing assembly; a second file for NavSmartLib.Shared is added in
                // the same way.
                var currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                var xmlDocs = currentAssembly.GetName().Name + ".xml";
                var xmlPath = Path.Combine(AppContext.BaseDirectory, xmlDocs);

                c.IncludeXmlComments(xmlPath);

                xmlPath = Path.Combine(AppContext.BaseDirectory, "NavSmartLib.Shared.xml");

                c.IncludeXmlComments(xmlPath);

                // SwaggerJsonIgnoreFilter runs on each generated operation.
                c.OperationFilter<SwaggerJsonIgnoreFilter>();
            });

            return services;
        }
    }
}
