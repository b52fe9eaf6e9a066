/*
 * Registers Razor Pages, Blazor Server, controllers with Newtonsoft JSON and the app's own
 * services. It then prepares the snapshot database and builds the request pipeline for the API
 * controllers, the Blazor hub and the _Host fallback page.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using TelleRel.Common.Extensions;
using TelleRel.Core;
using TelleRel.Core.Services;
using TelleRel.Middlewares;

namespace TelleRel
{
    public class Startup
    {
        public void ConfigureServices(IServiceCollection services)
        {
            services.AddRazorPages();
            services.AddServerSideBlazor();
            services.AddControllers().AddNewtonsoftJson();
            services.AddHttpContextAccessor();

            services
                .AddNavLocalization()
                .AddBlazorDependencies()
                .AddNavAuthentication()
                .AddNavHttpClient()
                .AddTigerRestClient()
                .AddSwagger()
                .AddNavigatorWebCore()
                .AddNavClientServices();
        }

        public void Configure(IApplicationBuilder app)
        {
            // The database of the report snapshots, made where the server lacks it.
            using (var scope = app.ApplicationServices.CreateScope())
                scope.ServiceProvider.GetRequiredService<ISnapshotService>().ConfigureDatabase();

            // Order matters here: localization runs first so that later steps see the request
            // culture, and the error handler sits ahead of the middleware whose exceptions it must
            // catch.
            app.UseRequestLocalization();
            app.UseMiddleware<ErrorHandlerMiddleware>();
            app.UseStaticFiles();
            app.UseSwagger();
            app.UseSwaggerUI();
            app.UseRouting();
            // Placed after UseRouting, so the chosen endpoint is already known, and before
            // authentication.
            app.UseMiddleware<TokenValidatorMiddleware>();
            app.UseAuthentication();
            app.UseAuthorization();
            app.UseEndpoints(endpoints =>
            {
                endpoints.MapControllers();
                endpoints.MapBlazorHub();
                // Matches only requests that no controller or hub route took, so page addresses
                // reach the Blazor app.
                endpoints.MapFallbackToPage("/_Host");
            });
        }
    }
}
