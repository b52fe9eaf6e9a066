/*
 * Anonymous liveness probe: GET api/Health always answers 200 with a SuccessResult wrapping true,
 * and the token middleware skips this path.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using NavSmartLib.Shared.Models.WrapperModels;

namespace TelleRel.Controllers
{
    public class HealthController : ApiControllerBase
    {
        [AllowAnonymous]
        [HttpGet]
        [ProducesResponseType(200)]
        public IActionResult Get()
        {
            return Ok(new SuccessResult<bool>(true));
        }
    }
}
