/*
 * Writes an IPaper as a JSON object with one property per public instance property declared on
 * IPaper, renamed when the resolver is a DefaultContractResolver; reading throws
 * NotSupportedException.
 */
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IxmeZo.Extension.Converter;

public class PaperConverter : JsonConverter<IPaper>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IPaper? paper, JsonSerializer serializer)
    {
        if (paper == null)
        {
            writer.WriteNull();

            return;
        }

        var resolver = serializer.ContractResolver as DefaultContractResolver;

        // GetProperties does not promise an order, so the key order in the output is whatever the
        // runtime returns.
        PropertyInfo[] properties = typeof(IPaper).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        writer.WriteStartObject();

        foreach (PropertyInfo property in properties)
        {
            writer.WritePropertyName(resolver?.GetResolvedPropertyName(property.Name) ?? property.Name);
            // Unlike FrameConverter, each value goes through the serializer, so converters for
            // nested types such as IFrame or IBom shape them, and null values come out as JSON
            // null.
            serializer.Serialize(writer, property.GetValue(paper));
        }

        writer.WriteEndObject();
    }

    public override IPaper ReadJson(JsonReader reader, Type objectType, IPaper? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
