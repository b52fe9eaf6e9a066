/*
 * Serves user and group browsing, profile reads by id or username, profile saving and
 * profile-photo deletion over HTTP. Every action only wraps its route or body values in a MediatR
 * query or command, awaits the handler IMediator resolves and returns its result with status 200,
 * so all rules and failures live in those handlers.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using TelleRel.Core.Features.User.Command;
using TelleRel.Core.Features.User.Queries;
using System.Threading.Tasks;

namespace TelleRel.Controllers
{
    /// <summary>The calls of the screens' IUserService.</summary>
    public class UsersController : ApiControllerBase
    {
        private readonly IMediator _mediator;

        public UsersController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetUserBrowser()
        {
            return Ok(await _mediator.Send(new GetUserBrowserQuery()));
        }

        [HttpGet("Groups")]
        public async Task<IActionResult> GetGroupBrowser()
        {
            return Ok(await _mediator.Send(new GetGroupBrowserQuery()));
        }

        /// <summary>
        /// The int constraint means a non-numeric id matches no route here instead of binding as 0.
        /// </summary>
        [HttpGet("{userId:int}/Profile")]
        public async Task<IActionResult> GetUserProfile(int userId)
        {
            return Ok(await _mediator.Send(new GetUserProfileQuery { UserId = userId }));
        }

        [HttpGet("ByUsername/{username}")]
        public async Task<IActionResult> GetUserByUsername(string username)
        {
            return Ok(await _mediator.Send(new GetUserByUsernameQuery { Username = username }));
        }

        [HttpPost("Profile")]
        public async Task<IActionResult> SaveUserProfile([FromBody] SaveUserProfileCommand command)
        {
            return Ok(await _mediator.Send(command));
        }

        /// <summary>
        /// No user id is taken; which profile loses its photo is left to the command's handler.
        /// </summary>
        [HttpDelete("Profile/Photo")]
        public async Task<IActionResult> DeleteUserProfilePhoto()
        {
            return Ok(await _mediator.Send(new DeleteUserProfilePhotoCommand()));
        }
    }
}
