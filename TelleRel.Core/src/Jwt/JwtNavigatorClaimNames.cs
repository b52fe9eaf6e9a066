/*
 * Defines lowercase claim-type constants for groups, session, user identity, username and the
 * admin flag.
 */
namespace TelleRel.Core.Jwt
{
  public class JwtNavigatorClaimNames
  {
    public const string Groups = "groups";
    public const string SessionId = "sessionid";
    public const string UserId = "userid";
    public const string Username = "username";
    public const string AdminFlag = "isadmin";
  }
}
