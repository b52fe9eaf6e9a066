using System;

namespace TelleRel.Core.Exceptions
{
    /// <summary>
    /// Custom exception for invalid token
    /// </summary>
    public class InvalidTokenException : Exception
    {
        /// <summary>
        /// Parameterless form; the base exception's default message is used.
        /// </summary>
        public InvalidTokenException()
        {
        }

        public InvalidTokenException(string message) : base(message)
        {
        }
    }
}
