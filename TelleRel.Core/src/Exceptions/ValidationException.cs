/*
 * Collects validation error messages into Errors under one fixed summary message; the validation
 * pipeline behavior throws it.
 */
using FluentValidation.Results;
using System;
using System.Collections.Generic;

namespace TelleRel.Core.Exceptions
{
    public class ValidationException : Exception
    {
		public List<string> Errors { get; }

		public ValidationException()
            : base("One or more validation failures have occurred.")
        {
            Errors = new List<string>();
        }

        public ValidationException(IEnumerable<ValidationFailure> failures)
            : this()
        {
			// Only each failure's message text is kept; property names and error codes are
			// dropped.
			foreach (var failure in failures)
			{
				Errors.Add(failure.ErrorMessage);
			}
		}
    }
}
