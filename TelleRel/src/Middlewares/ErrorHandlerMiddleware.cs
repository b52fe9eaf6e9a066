/*
 * Wraps the rest of the pipeline so that any exception is logged and turned into a JSON error
 * body, with a status code chosen by exception type. The body always carries the exception
 * message, and for validation failures it also carries the individual errors.
 */
using NavSmartLib.Shared.Models.WrapperModels;
using NavSmartLib.Shared.Extensions;
using TelleRel.Core.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace TelleRel.Middlewares
{
    public class ErrorHandlerMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly ILogger<ErrorHandlerMiddleware> _logger;
        public ErrorHandlerMiddleware(RequestDelegate next, ILogger<ErrorHandlerMiddleware> logger)
        {
            _next = next;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                await _next(context);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
                var response = context.Response;
                response.ContentType = "application/json";
                var responseModel = new ErrorResult<string>(ex.Message);
                // Cases are tested in order, so if one of these exception types derives from
                // another, the earlier case wins; anything unmatched, such as a
                // NullReferenceException, becomes 500.
                switch (ex)
                {
                    case AppException _:
                        response.StatusCode = 400;
                        break;
                    case ValidationException e:
                        response.StatusCode = 400;
                        // The individual validation errors are added after the summary message
                        // already in the result, so the client receives both.
                        responseModel.Errors.AddRange(e.Errors);
                        break;
                    case NotFoundException _:
                        response.StatusCode = 404;
                        break;
                    case ForbiddenException _:
                        response.StatusCode = 403;
                        break;
                    case InvalidTokenException _:
                        response.StatusCode = 401;
                        break;
                    default:
                        response.StatusCode = 500;
                        break;
                }

                await response.WriteAsync(responseModel.ToJson(JsonExtensions.JsonSerializerSettings));
            }
        }
    }
}
