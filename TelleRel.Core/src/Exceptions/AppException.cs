/*
 * Application-level error with an optional message; the token revoke handler throws it.
 */
using System;

namespace TelleRel.Core.Exceptions
{
    public class AppException : Exception
    {
        public AppException()
        {
        }

        public AppException(string message) : base(message)
        {
        }
    }
}
