/*
 * Gives JwtBearer handlers the token validation parameters held by JwtOptions.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Options;
using TelleRel.Core.Jwt;

namespace TelleRel.Configuration
{
    /// <summary>The "Bearer" scheme checks tokens as the core issues them (JwtOptions).</summary>
    public class ConfigureJwtBearerOptions : IConfigureNamedOptions<JwtBearerOptions>
    {
        private readonly JwtOptions _jwtOptions;

        public ConfigureJwtBearerOptions(JwtOptions jwtOptions)
        {
            _jwtOptions = jwtOptions;
        }

        /// <summary>
        /// The name is ignored, so every JwtBearer scheme configured through this class gets the
        /// same parameters.
        /// </summary>
        public void Configure(string name, JwtBearerOptions options)
        {
            options.TokenValidationParameters = _jwtOptions.TokenValidationParameters;
        }

        /// <summary>
        /// Unnamed configuration goes to the default name.
        /// </summary>
        public void Configure(JwtBearerOptions options) => Configure(Options.DefaultName, options);
    }
}
