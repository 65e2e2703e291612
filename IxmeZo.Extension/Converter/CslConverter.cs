/*
 * Writes an ICsl as a flat JSON object with one property per entry in Names, each value found by
 * indexing with that name; reading throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class CslConverter : JsonConverter<ICsl>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, ICsl? csl, JsonSerializer serializer)
    {
        if (csl == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartObject();

        foreach (string key in csl.Names)
        {
            writer.WritePropertyName(key);
            // Values go to WriteValue, not the serializer, so registered converters are not
            // applied to them.
            writer.WriteValue(csl[key]);
        }

        writer.WriteEndObject();
    }

    public override ICsl ReadJson(JsonReader reader, Type objectType, ICsl? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
