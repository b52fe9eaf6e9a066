/*
 * Action requesting information for the user with the given username.
 */
namespace TelleRel.Store.UserUseCase.FetchUserInfo
{
    public class FetchUserInfoAction
    {
        public string Username { get; set; }        
    }
}
