/*
 * Writes an ITitle as a flat JSON object with one property per entry in Names, each value found by
 * indexing with that name; reading throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class TitleConverter : JsonConverter<ITitle>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, ITitle? title, JsonSerializer serializer)
    {
        if (title == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartObject();

        foreach (string key in title.Names)
        {
            // Names bypass the contract resolver, so a camel-case resolver does not change these
            // keys.
            writer.WritePropertyName(key);
            writer.WriteValue(title[key]);
        }

        writer.WriteEndObject();
    }

    public override ITitle ReadJson(JsonReader reader, Type objectType, ITitle? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
