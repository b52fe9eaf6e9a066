/*
 * ObjectType decides whether the effect loads report info for ObjectId.
 */
using System;

namespace TelleRel.Store.ModalUseCase.FetchModalData
{
    public class FetchModalDataAction
    {
        public int ObjectId { get; set; }

        public Type ObjectType { get; set; }
    }
}
