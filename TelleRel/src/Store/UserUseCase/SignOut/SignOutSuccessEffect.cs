/*
 * Once sign-out succeeds, deletes the stored token through the auth state provider and dispatches
 * nothing further; SignOutReducers clear UserState for the same action.
 */
using Fluxor;
using TelleRel.Provider;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.SignOut
{
    public class SignOutSuccessEffect : Effect<SignOutSuccessAction>
    {
        private readonly NavAuthStateProvider _navAuthStateProvider;

        public SignOutSuccessEffect(NavAuthStateProvider navAuthStateProvider)            
        {
            _navAuthStateProvider = navAuthStateProvider;
        }

        public override async Task HandleAsync(SignOutSuccessAction action, IDispatcher dispatcher)
        {         
            await _navAuthStateProvider.RemoveTokenAsync();
                      
        }
    }
    
}
