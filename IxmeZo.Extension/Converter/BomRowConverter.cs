/*
 * Writes an IBomRow as a flat JSON object whose property names come from Names and whose values
 * are found by indexing the row with each name; reading throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class BomRowConverter : JsonConverter<IBomRow>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IBomRow? bomRow, JsonSerializer serializer)
    {
        if (bomRow == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartObject();

        foreach (string key in bomRow.Names)
        {
            // Names are written as given and do not pass through the contract resolver, so their
            // casing is kept.
            writer.WritePropertyName(key);
            writer.WriteValue(bomRow[key]);
        }

        writer.WriteEndObject();
    }

    public override IBomRow ReadJson(JsonReader reader, Type objectType, IBomRow? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
