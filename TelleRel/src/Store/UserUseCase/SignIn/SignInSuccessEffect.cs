/*
 * After a successful sign-in, stores the token in the auth state provider and, only once that has
 * finished, navigates to the root route.
 */
using Fluxor;
using Fluxor.Blazor.Web.Middlewares.Routing;
using TelleRel.Provider;
using System.Threading.Tasks;

namespace TelleRel.Store.UserUseCase.SignIn
{
    public class SignInSuccessEffect : Effect<SignInSuccessAction>
    {
        private readonly NavAuthStateProvider _authStateProvider;
        public SignInSuccessEffect(NavAuthStateProvider authStateProvider)
        {
            _authStateProvider = authStateProvider;
        }

        public override async Task HandleAsync(SignInSuccessAction action, IDispatcher dispatcher)
        {            
            await _authStateProvider.SetTokenAsync(action.Result);           
            dispatcher.Dispatch(new GoAction("/"));
        }
    }
}
