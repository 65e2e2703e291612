/*
 * Writes an IBom to JSON as an array of its rows, read by index from 0 to RowCount - 1; reading
 * throws NotSupportedException.
 */
using Newtonsoft.Json;

namespace IxmeZo.Extension.Converter;

public class BomConverter : JsonConverter<IBom>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IBom? bom, JsonSerializer serializer)
    {
        if (bom == null)
        {
            writer.WriteNull();

            return;
        }

        writer.WriteStartArray();

        for (int row = 0; row < bom.RowCount; row++)
        {
            // Each row goes back through the serializer, so a registered IBomRow converter decides
            // how the row looks.
            serializer.Serialize(writer, bom[row]);
        }

        writer.WriteEndArray();
    }

    public override IBom ReadJson(JsonReader reader, Type objectType, IBom? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
