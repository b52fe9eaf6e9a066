/*
 * Checks each MediatR request against all validators registered for its type before the handler
 * runs, and turns any failures into the project's own ValidationException.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using TelleRel.Core.Exceptions;

namespace TelleRel.Core.Behaviors
{
    public class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : IRequest<TResponse>
    {
        private readonly IEnumerable<IValidator<TRequest>> _validators;

        public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators)
        {
            _validators = validators;
        }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken, RequestHandlerDelegate<TResponse> next)
        {
            // With no validators the request goes straight to next without building a context.
            if (_validators.Any())
            {
                ValidationContext<TRequest> context = new ValidationContext<TRequest>(request);

                // All validators run concurrently over one shared context; null errors are dropped
                // below.
                var validationResults = await Task.WhenAll(_validators.Select(v => v.ValidateAsync(context, cancellationToken)));
                var failures = validationResults.SelectMany(r => r.Errors).Where(f => f != null).ToList();

                if (failures.Count != 0)
                {
                    // Qualified with Exceptions. to use the project's type rather than
                    // FluentValidation's class of the same name.
                    throw new Exceptions.ValidationException(failures);
                }
            }

            return await next();
        }
    }
}
