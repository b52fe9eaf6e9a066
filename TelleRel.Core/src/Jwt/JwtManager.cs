/*
 * Issues HMAC-signed JWTs and validates them, with every setting read from the injected
 * JwtOptions. GenerateAccessToken builds the token from the caller's claims. Validate rejects
 * tokens by returning null rather than throwing.
 */
using NavSmartLib.Shared.Extensions;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.IdentityModel.Tokens;

namespace TelleRel.Core.Jwt
{
  public class JwtManager : IJwtManager
  {
    public JwtOptions Options { get; }

    public JwtManager(JwtOptions options)
    {
      Options = options;
    }

    /// <summary>
    /// The standard claims are appended to the caller's own list: issuer, a fresh jti, and iat/exp
    /// as Unix-second integers. When claims is null nothing is appended, and the token is still
    /// built from the constructor arguments.
    /// </summary>
    public string GenerateAccessToken(List<Claim> claims)
    {
      claims?.AddRange(new[]
      {
        new Claim("iss", Options.Issuer),
        new Claim("jti", Guid.NewGuid().ToString()),
        new Claim("iat", DateTimeExtensions.ToUnixEpoch(Options.IssueAt).ToString(), "http://www.w3.org/2001/XMLSchema#integer64"),
        new Claim("exp", DateTimeExtensions.ToUnixEpoch(Options.Expiration).ToString(), "http://www.w3.org/2001/XMLSchema#integer64")
      });

      var token = new JwtSecurityToken(Options.Issuer, Options.Audience, claims, Options.NotBefore, Options.Expiration, Options.SigningCredentials);
      return new JwtSecurityTokenHandler().WriteToken(token);
    }

    /// <summary>
    /// Returns a principal only when signature, issuer, audience and lifetime pass, and the header
    /// algorithm is HS256. Every exception, including the one raised for another algorithm, becomes
    /// null, so callers must treat null as rejection.
    /// </summary>
    public ClaimsPrincipal Validate(string accessToken)
    {
      try
      {
        var handler = new JwtSecurityTokenHandler();
        var claims = handler.ValidateToken(accessToken, Options.TokenValidationParameters, out var validatedToken);

        if (!(validatedToken is JwtSecurityToken jwtSecurityToken) || !jwtSecurityToken.Header.Alg.Equals("HS256", StringComparison.InvariantCultureIgnoreCase))
        {
          throw new SecurityTokenException("Invalid token");
        }
        return claims;
      }
      catch
      {
        return null;
      }
    }
  }
}
