/*
 * Exposes the token endpoints, each of which hands its command to MediatR and wraps the handler's
 * result in a 200 response; exceptions from the handler are not caught here.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using TelleRel.Core.Features.Auth.Commands;
using System.Threading.Tasks;

namespace TelleRel.Controllers
{
    public class AuthController : ApiControllerBase
    {
        private readonly IMediator _mediator;

        public AuthController(IMediator mediator)
        {
            _mediator = mediator;
        }

        /// <summary>
        /// Anonymous access lets a caller without a token request one, with the command read from
        /// the JSON body.
        /// </summary>
        [AllowAnonymous]
        [Consumes("application/json")]
        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        [HttpPost("Token")]
        public async Task<IActionResult> GenerateToken([FromBody] GenerateTokenCommand command)
        {
            return Ok(await _mediator.Send(command));
        }

        [ProducesResponseType(200)]
        [ProducesResponseType(400)]
        [ProducesResponseType(500)]
        [HttpPost("Token/Revoke")]
        public async Task<IActionResult> RevokeToken()
        {
            return Ok(await _mediator.Send(new RevokeTokenCommand()));
        }
    }
}
