using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using TelleRel.Core.Features.Settings.Queries;
using System.Threading.Tasks;

namespace TelleRel.Controllers
{
    /// <summary>
    /// What the sign-in page asks before there is a token; both paths are on
    /// TokenValidatorMiddleware's skip list.
    /// </summary>
    [AllowAnonymous]
    public class SettingsController : ApiControllerBase
    {
        private readonly IMediator _mediator;

        public SettingsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpGet]
        public async Task<IActionResult> GetErpType()
        {
            return Ok(await _mediator.Send(new GetErpTypeQuery()));
        }

        [HttpGet("firms")]
        public async Task<IActionResult> GetCompanies()
        {
            return Ok(await _mediator.Send(new GetCompaniesQuery()));
        }
    }
}
