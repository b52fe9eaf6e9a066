/*
 * Exposes one web report over HTTP: its info, filter, data, fields, columns and field values, its
 * favorite flag, plus publishing and deleting. Each action builds or forwards a MediatR request
 * from the route id and body and returns the handler's result with status 200; only the info and
 * data reads pass the request's cancellation token on.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using TelleRel.Core.Features.Report.Commands;
using TelleRel.Core.Features.Report.Queries;
using System.Threading;
using System.Threading.Tasks;

namespace TelleRel.Controllers
{
    /// <summary>The calls of the screens' IWebReportService, for the report of the route, and the Excel add-in's publishing and deleting.</summary>
    public class WebReportsController : ApiControllerBase
    {
        private readonly IMediator _mediator;

        public WebReportsController(IMediator mediator)
        {
            _mediator = mediator;
        }

        /// <summary>Publishes a report (the Excel add-in's web publishing).</summary>
        [HttpPost]
        public async Task<IActionResult> CreateWebReport([FromBody] CreateWebReportCommand command)
        {
            return Ok(await _mediator.Send(command));
        }

        /// <summary>Deletes a report (the Excel add-in's report management).</summary>
        [HttpDelete("{id:int}")]
        public async Task<IActionResult> DeleteWebReport(int id)
        {
            return Ok(await _mediator.Send(new DeleteWebReportCommand { ReportId = id }));
        }

        [HttpGet("{id:int}")]
        public async Task<IActionResult> GetWebReportInfo(int id, CancellationToken cancellationToken)
        {
            // The token is cancelled when the client drops the request, so a handler that honors
            // it can stop its work early.
            return Ok(await _mediator.Send(new GetWebReportInfoQuery { Id = id }, cancellationToken));
        }

        [HttpGet("{id:int}/Filter")]
        public async Task<IActionResult> GetWebReportFilter(int id)
        {
            return Ok(await _mediator.Send(new GetWebReportFilterQuery { Id = id }));
        }

        [HttpPost("{id:int}/Data")]
        public async Task<IActionResult> GetWebReportData(int id, [FromBody] GetWebReportDataQuery query, CancellationToken cancellationToken)
        {
            // The route id overwrites any Id sent in the body, so the URL alone picks the report
            // whose data is read.
            query.Id = id;
            return Ok(await _mediator.Send(query, cancellationToken));
        }

        [HttpPost("{id:int}/Favorite")]
        public async Task<IActionResult> AddFavorite(int id)
        {
            // Adding and removing a favorite send the same command and differ only in Favorited:
            // POST sets it and DELETE clears it, on the same route.
            return Ok(await _mediator.Send(new ChangeReportFavoriteCommand { ItemId = id, Favorited = true }));
        }

        [HttpDelete("{id:int}/Favorite")]
        public async Task<IActionResult> RemoveFavorite(int id)
        {
            return Ok(await _mediator.Send(new ChangeReportFavoriteCommand { ItemId = id, Favorited = false }));
        }

        [HttpGet("{id:int}/Fields")]
        public async Task<IActionResult> GetReportFields(int id)
        {
            return Ok(await _mediator.Send(new GetReportFieldsQuery { Id = id }));
        }

        [HttpGet("{id:int}/Columns")]
        public async Task<IActionResult> GetReportColumns(int id)
        {
            return Ok(await _mediator.Send(new GetReportColumnsQuery { Id = id }));
        }

        [HttpGet("{id:int}/Fields/{fieldName}/Values")]
        public async Task<IActionResult> GetReportFieldValues(int id, string fieldName)
        {
            // The report is named by its id and the field by its path segment, and both go to the
            // handler unchecked.
            return Ok(await _mediator.Send(new GetReportFieldValuesQuery { Id = id, FieldName = fieldName }));
        }
    }
}
