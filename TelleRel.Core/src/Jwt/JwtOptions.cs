/*
 * Holds the configured issuer, audience, signing key and lifetime. The time, key and validation
 * members are recomputed on every read, so JwtManager signs and validates with values derived from
 * the same settings.
 */
using Microsoft.IdentityModel.Tokens;
using System;
using System.Text;

namespace TelleRel.Core.Jwt
{
  public class JwtOptions
  {
    public string Issuer { get; set; }
    public string Audience { get; set; }
    public string SigningKey { get; set; }
    public double ExpiryInSeconds { get; set; }

    public DateTime NotBefore => DateTime.Now;
    public DateTime IssueAt => DateTime.Now;
    /// <summary>
    /// Follows the clock at read time: with ExpiryInSeconds 3600, a read gives one hour after the
    /// current local time.
    /// </summary>
    public DateTime Expiration => IssueAt.Add(TimeSpan.FromSeconds(ExpiryInSeconds));
    public SymmetricSecurityKey SymmetricSecurityKey => new SymmetricSecurityKey(Encoding.ASCII.GetBytes(SigningKey));
    public SigningCredentials SigningCredentials => new SigningCredentials(SymmetricSecurityKey, SecurityAlgorithms.HmacSha256);
    /// <summary>
    /// A zero ClockSkew rejects a token the moment exp passes, with no default grace period.
    /// </summary>
    public TokenValidationParameters TokenValidationParameters => new TokenValidationParameters
    {
      ValidateIssuer = true,
      ValidateAudience = true,
      ValidateLifetime = true,
      ValidateIssuerSigningKey = true,
      ValidIssuer = Issuer,
      ValidAudience = Audience,
      IssuerSigningKey = SymmetricSecurityKey,
      ClockSkew = TimeSpan.Zero
    };
  }
}
