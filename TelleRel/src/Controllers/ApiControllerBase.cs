/*
 * Shared base for API controllers, giving them JSON output, an api/<controller> route, and
 * authorization under the Internal or Bearer schemes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace TelleRel.Controllers
{
    [Produces("application/json")]
    [Route("api/[controller]")]
    [Authorize(AuthenticationSchemes = "Internal,Bearer")]
    [ApiController]
    public abstract class ApiControllerBase : ControllerBase
    {
    }
}
