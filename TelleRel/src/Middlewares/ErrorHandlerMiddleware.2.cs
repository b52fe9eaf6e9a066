/*
 * Runs the rest of the pipeline and turns any exception it throws into a JSON ErrorResult that
 * carries the exception's message. The exception type picks the status code, and validation
 * failures also append their error list. Each caught exception is logged before the response is
 * written.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using NavSmartLib.Shared.Models.WrapperModels;
using TelleRel.Core.Exceptions;
using System;
using System.Threading.Tasks;
using NavSmartLib.Shared.Extensions;

namespace TelleRel.Middlewares
{
    public class ErrorHandlerMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly ILogger<ErrorHandlerMiddleware> _logger;

        public ErrorHandlerMiddleware(RequestDelegate next,ILogger<ErrorHandlerMiddleware> logger)
        {
            _next = next;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                await this._next(context);
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, exception.Message);
                var response = context.Response;
                response.ContentType = "application/json";

                var responseModel = new ErrorResult<string>(exception.Message);

                // Cases are tested in order, so if one of these exception types derives from
                // another, the earlier case wins; any other exception becomes a 500.
                switch (exception)
                {
                    case AppException e:
                        response.StatusCode = 400;
                        break;
                    case ValidationException e:
                        response.StatusCode = 400;
                        // Only here does the result get the exception's own error list in addition
                        // to its message.
                        responseModel.Errors.AddRange(e.Errors);
                        break;
                    case NotFoundException e:
                        response.StatusCode = 404;
                        break;
                    case ForbiddenException e:
                        response.StatusCode = 403;
                        break;
                    case InvalidTokenException e:
                        response.StatusCode = 401;
                        break;
                    default:
                        response.StatusCode = 500;
                        break;
                }

                // Serialized with the shared settings from JsonExtensions.
                await response.WriteAsync(responseModel.ToJson(JsonExtensions.JsonSerializerSettings));
            }
        }
    }
}
