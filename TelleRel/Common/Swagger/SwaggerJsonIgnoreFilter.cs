/*
 * Removes from the generated operation every documented parameter whose bound property carries
 * Newtonsoft's JsonIgnore attribute.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc.ModelBinding.Metadata;
using Microsoft.OpenApi.Models;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace TelleRel.Common.Swagger
{
    /// <summary>Leaves out of the documented parameters the request properties marked [JsonIgnore] (set from the route).</summary>
    public class SwaggerJsonIgnoreFilter : IOperationFilter
    {
        public void Apply(OpenApiOperation operation, OperationFilterContext context)
        {
            // Parameters that are not bound from a property have null PropertyAttributes, and the
            // == true test leaves them out.
            var ignored = context.ApiDescription.ParameterDescriptions
                .Where(p => p.ModelMetadata is DefaultModelMetadata metadata
                            && metadata.Attributes.PropertyAttributes?.Any(a => a is JsonIgnoreAttribute) == true)
                .Select(p => p.Name)
                .ToList();

            // The matches are copied to a list first, because removing from Parameters while
            // enumerating it would throw.
            foreach (var parameter in operation.Parameters.Where(p => ignored.Contains(p.Name)).ToList())
                operation.Parameters.Remove(parameter);
        }
    }
}
