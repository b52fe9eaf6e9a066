/*
 * Starts the web host with Startup and binds Kestrel to the single address from
 * INavigatorConfiguration, which it reads from the built service container.
 */
using System;
using System.Net;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using MiriTec.Shared.Configuration;

namespace TelleRel
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        /// <summary>Kestrel listens on the ServerAddress of the settings file, with its certificate when it is https.</summary>
        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder => webBuilder
                    .UseStartup<Startup>()
                    // The framework's and the stand-ins' scripts, also outside Development.
                    .UseStaticWebAssets()
                    .ConfigureKestrel(options =>
                    {
                        var navConfig = options.ApplicationServices.GetRequiredService<INavigatorConfiguration>();
                        // A missing or relative ServerAddress throws here and stops startup; when
                        // no port is given, Uri supplies the scheme's default, such as 443 for
                        // https.
                        var address = new Uri(navConfig.ServerAddress);
                        // A host name such as localhost is not an IP address, so Kestrel then
                        // listens on every interface at that port.
                        var ip = IPAddress.TryParse(address.Host, out var parsed) ? parsed : IPAddress.Any;
                        options.Listen(ip, address.Port, listen =>
                        {
                            if (address.Scheme == Uri.UriSchemeHttps)
                                listen.UseHttps(navConfig.Certificate);
                        });
                    }));
    }
}
