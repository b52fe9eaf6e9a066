/*
 * Reducers for the modal fetch ignore the previous ModalState and build a new one. They set
 * loading with no data, then store either the fetched data or the error message. Data from an
 * earlier modal is cleared as soon as a new fetch starts.
 */
using Fluxor;

namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public static class FetchModalDataReducers
    {
        [ReducerMethod]
        public static ModalState GetReportInfoAction(ModalState state, FetchModalDataAction action)
        {
            return new ModalState(true, null, null);
        }

        [ReducerMethod]
        public static ModalState GetReportInfoSuccessAction(ModalState state, FetchModalDataSuccessAction action)
        {
            return new ModalState(false, null, action.ModalData);
        }

        [ReducerMethod]
        public static ModalState GetReportInfoFailureAction(ModalState state, FetchModalDataFailureAction action)
        {
            return new ModalState(false, action.ErrorMessage, null);
        }
    }
}
