/*
 * Serves the web report list and the side-menu folder tree over HTTP, each by sending one MediatR
 * query and returning its result with status 200.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using TelleRel.Core.Features.Report.Queries;
using TelleRel.Core.Features.SideMenu.Queries;
using System.Threading.Tasks;

namespace TelleRel.Controllers
{
    /// <summary>The calls of the screens' IWebFolderService.</summary>
    public class WebFoldersController : ApiControllerBase
    {
        private readonly IMediator _mediator;

        public WebFoldersController(IMediator mediator)
        {
            _mediator = mediator;
        }

        [HttpPost("Reports")]
        public async Task<IActionResult> GetWebReportList([FromBody] GetWebReportListQuery query)
        {
            return Ok(await _mediator.Send(query));
        }

        [HttpGet("MenuTree")]
        public async Task<IActionResult> GetFolderMenuTree(bool showEmptyFolders)
        {
            // showEmptyFolders comes from the query string; when it is missing, binding leaves it
            // false.
            return Ok(await _mediator.Send(new GetFolderMenuTreeQuery { ShowEmptyFolders = showEmptyFolders }));
        }
    }
}
