/*
 * Writes an IFrame as a JSON object with one property per public instance property declared on
 * IFrame, found by reflection; reading throws NotSupportedException.
 */
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IxmeZo.Extension.Converter;

public class FrameConverter : JsonConverter<IFrame>
{
    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IFrame? frame, JsonSerializer serializer)
    {
        if (frame == null)
        {
            writer.WriteNull();

            return;
        }

        // Reflection runs over the interface, not the runtime type, so extra members of the
        // concrete class are left out; GetProperties on an interface does not return properties of
        // interfaces it inherits.
        PropertyInfo[] properties = typeof(IFrame).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        var resolver = serializer.ContractResolver as DefaultContractResolver;

        writer.WriteStartObject();

        foreach (PropertyInfo property in properties)
        {
            writer.WritePropertyName(resolver?.GetResolvedPropertyName(property.Name) ?? property.Name);
            // Values go straight to WriteValue, so registered converters are not applied to them.
            writer.WriteValue(property.GetValue(frame));
        }

        writer.WriteEndObject();
    }

    public override IFrame ReadJson(JsonReader reader, Type objectType, IFrame? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
