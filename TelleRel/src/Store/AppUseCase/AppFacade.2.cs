/*
 * Turns culture requests into store actions, so components only call two methods and never build
 * actions themselves.
 */
using Fluxor;
using TelleRel.Common.Models;
using TelleRel.Store.AppUseCase.ChangeCurrentCulture;
using TelleRel.Store.AppUseCase.GetCurrentCulture;

namespace TelleRel.Store.AppUseCase
{
    public class AppFacade
    {
        private readonly IDispatcher _dispatcher;

        public AppFacade(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Dispatches a ChangeCurrentCultureAction carrying the chosen culture.
        /// </summary>
        public void SetCurrentCulture(Culture currentCulture)
        {
            _dispatcher.Dispatch(new ChangeCurrentCultureAction()
            {
                CurrentCulture = currentCulture
            });
        }

        /// <summary>
        /// Dispatches an empty GetCurrentCultureAction.
        /// </summary>
        public void GetCurrentCulture()
        {
            _dispatcher.Dispatch(new GetCurrentCultureAction());
        }
    }
}
