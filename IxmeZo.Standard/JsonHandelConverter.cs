/*
 * Lets Json.NET store a Handle as its numeric Value and rebuild it by parsing the token text as a
 * long. Values that are not a Handle write nothing, and text that does not parse reads back as
 * Handle 0.
 */
namespace IxmeZo.Standard
{
    using Solvania.Gscad.DatabaseServices;
    using Newtonsoft.Json;
    using System;

    internal class JsonHandelConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (!(value is Handle handle))
            {
                return;
            }

            writer.WriteValue(handle.Value);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return new Handle(long.TryParse(reader.Value?.ToString(), out var id) ? id : 0);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Handle);
        }
    }
}
