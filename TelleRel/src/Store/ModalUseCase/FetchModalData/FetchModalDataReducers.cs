/*
 * Rebuilds ModalState at each fetch stage. Starting a fetch sets loading and clears both data and
 * error; success stores the data, and failure stores the message with null data. No reducer reads
 * the previous state.
 */
using Fluxor;

namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public static class FetchModalDataReducers
    {
        [ReducerMethod] 
        public static ModalState GetReportInfoAction(ModalState state, FetchModalDataAction action) => new (true,null, null);

        [ReducerMethod]
        public static ModalState GetReportInfoSuccessAction(ModalState state, FetchModalDataSuccessAction action) => new (false,null, action.ModalData);

        [ReducerMethod]
        public static ModalState GetReportInfoFailureAction(ModalState state, FetchModalDataFailureAction action) => new (false,action.ErrorMessage, null);
    }
}
