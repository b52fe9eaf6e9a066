/*
 * Same shape as NotFoundException, except the id constructor's message names a report id; a
 * message, or a message with an inner exception, can also be given.
 */
using System;

namespace TelleRel.Core.Exceptions
{
    public class ReportDataNotFoundException : Exception
    {
        public ReportDataNotFoundException(int id)
          : base($"No report data found with the given report id: {id}")
        {
        }

        public ReportDataNotFoundException(string message)
            : base(message)
        {
        }

        public ReportDataNotFoundException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
