/*
 * Exposes token endpoints that hand their work to MediatR and wrap whatever the handler returns in
 * a 200 response. POST api/Auth/Token sends the posted GenerateTokenCommand, and POST
 * api/Auth/Token/Revoke sends a new, empty RevokeTokenCommand.
 */
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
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
        /// Anonymous, so a caller with no token can get one; the token middleware also skips this
        /// path.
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
