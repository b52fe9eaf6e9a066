/*
 * Action asking for one user's profile, identified by its numeric id.
 */
namespace TelleRel.Store.UserBrowserUseCase.FetchUserDetails
{
    public class FetchUserDetailsAction
    {
        public int UserId { get; set; }
    }
}
