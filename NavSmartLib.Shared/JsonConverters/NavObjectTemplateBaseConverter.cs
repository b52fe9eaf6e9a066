/*
 * Turns a JSON object declared as NavObjectTemplateBase into the concrete template that its
 * ObjectType value picks, then fills that instance from the same JSON. The whole object is loaded
 * first so ObjectType can be read wherever it sits among the properties. An object with no known
 * type is rejected with an exception rather than returned half-built.
 */
using System;
using NavSmartLib.Shared.Enums;
using NavSmartLib.Shared.Models.NavTemplates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NavSmartLib.Shared.JsonConverters
{
    /// <summary>
    /// Reads a NavObjectTemplateBase as the template class its ObjectType names; writing is left to
    /// the serializer.
    /// </summary>
    public class NavObjectTemplateBaseConverter : JsonConverter
    {
        public override bool CanWrite => false;

        /// <summary>
        /// Only the exact base type matches, so properties typed as a concrete template are read by
        /// the serializer's normal path and never come back here.
        /// </summary>
        public override bool CanConvert(Type objectType) => objectType == typeof(NavObjectTemplateBase);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;

            var json = JObject.Load(reader);
            // The property name is matched ignoring case. A missing property yields Undefined,
            // which falls to the default branch and throws.
            var type = json.GetValue(nameof(NavObjectTemplateBase.ObjectType), StringComparison.OrdinalIgnoreCase)?.ToObject<NavObjectType>() ?? NavObjectType.Undefined;
            NavObjectTemplateBase template;
            switch (type)
            {
                case NavObjectType.Table:
                case NavObjectType.List:
                    template = new NavTable();
                    break;
                case NavObjectType.PivotTable:
                    template = new NavPivotTable();
                    break;
                case NavObjectType.PivotChart:
                case NavObjectType.Dashboard:
                    template = new NavPivotChart();
                    break;
                case NavObjectType.QueryTable:
                    template = new NavQueryTable();
                    break;
                case NavObjectType.Chart:
                case NavObjectType.Image:
                    template = new NavChart();
                    break;
                default:
                    throw new JsonSerializationException($"No template class for object type {type}.");
            }

            // Populate reads through a fresh reader over the buffered object, because the incoming
            // reader has already moved past it.
            serializer.Populate(json.CreateReader(), template);
            return template;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
