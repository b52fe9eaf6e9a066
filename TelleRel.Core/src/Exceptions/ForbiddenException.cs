/*
 * Exception built only from a message; no other constructor is offered.
 */
using System;

namespace TelleRel.Core.Exceptions
{
    public class ForbiddenException : Exception
    {
        public ForbiddenException(string message)
        : base(message)
        {
        }
    }
}
