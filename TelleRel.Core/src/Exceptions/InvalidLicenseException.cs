using System;

namespace TelleRel.Core.Exceptions
{
    /// <summary>
    /// Custom exception for invalid license keys
    /// </summary>
    public class InvalidLicenseException : Exception
    {
        /// <summary>
        /// Parameterless form; the base exception's default message is used.
        /// </summary>
        public InvalidLicenseException()
        {
        }

        public InvalidLicenseException(string message) : base(message)
        {
        }
    }
}
