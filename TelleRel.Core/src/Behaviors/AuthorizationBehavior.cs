/*
 * Runs every registered authorizer for the request type, one after another in enumeration order,
 * before passing the request to the rest of the MediatR pipeline.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using TelleRel.Core.Authorizers;

namespace TelleRel.Core.Behaviors
{
    public class AuthorizationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : IRequest<TResponse>
    {
        private readonly IEnumerable<IAuthorizer<TRequest>> _authorizers;

        public AuthorizationBehavior(IEnumerable<IAuthorizer<TRequest>> authorizers)
        {
            _authorizers = authorizers;
        }

        public async Task<TResponse> Handle(TRequest request, CancellationToken cancellationToken, RequestHandlerDelegate<TResponse> next)
        {
            foreach (var authorizer in _authorizers)
            {
                // Nothing is read from the awaited call; only a thrown exception stops the request
                // from reaching next.
                await authorizer.AuthorizeAsync(request, cancellationToken);
            }
            return await next();
        }
    }
}
