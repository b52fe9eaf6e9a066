/*
 * Exception for a missing record, built from an integer id, a plain message, or a message with an
 * inner exception.
 */
using System;

namespace TelleRel.Core.Exceptions
{
    public class NotFoundException : Exception
    {
        public NotFoundException(int id)
          : base($"No record found with the given id: {id}")
        {
        }

        public NotFoundException(string message)
            : base(message)
        {
        }

        public NotFoundException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
