/*
 * Writes an IDhl as a JSON object holding one property, named by its Key and set to its Value;
 * reading throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class DhlConverter : JsonConverter<IDhl>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IDhl? dhl, JsonSerializer serializer)
    {
        if (dhl == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartObject();

        // Key is written without the contract resolver, so its casing is kept exactly.
        writer.WritePropertyName(dhl.Key);
        writer.WriteValue(dhl.Value);

        writer.WriteEndObject();
    }

    public override IDhl ReadJson(JsonReader reader, Type objectType, IDhl? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
