/*
 * Base class for the API controllers. It routes each one under api/{controller name}, declares
 * JSON output, and requires authentication through the Internal or Bearer scheme.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace TelleRel.Controllers
{
    [ApiController]
    [Authorize(AuthenticationSchemes = "Internal,Bearer")]
    [Route("api/[controller]")]
    [Produces("application/json")]
    public abstract class ApiControllerBase: ControllerBase
    {
    }
}
