/*
 * Holds the current culture, which is read-only and fixed when the state is constructed.
 */
using TelleRel.Common.Models;

namespace TelleRel.Store.AppUseCase
{
    public class AppState
    {
        public Culture CurrentCulture { get; }

        public AppState(Culture currentCulture)
        {
            CurrentCulture = currentCulture;
        }
    }
}
