/*
 * Writes an IFjl as a flat JSON object with one property per entry in Names, each value found by
 * indexing with that name; reading throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class FjlConverter : JsonConverter<IFjl>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IFjl? fjl, JsonSerializer serializer)
    {
        if (fjl == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartObject();

        foreach (string key in fjl.Names)
        {
            writer.WritePropertyName(key);
            // Values are written with WriteValue rather than Serialize, so no registered converter
            // shapes them.
            writer.WriteValue(fjl[key]);
        }

        writer.WriteEndObject();
    }

    public override IFjl ReadJson(JsonReader reader, Type objectType, IFjl? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
