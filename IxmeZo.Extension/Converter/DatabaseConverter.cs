/*
 * Writes an IDatabase as a JSON object with three scalar properties followed by an array of its
 * papers; reading throws NotSupportedException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IxmeZo.Extension.Converter;

public class DatabaseConverter : JsonConverter<IDatabase>
{
    private const string PaperKey = "Papers";

    public override bool CanRead => false;

    public override bool CanWrite => true;

    public override void WriteJson(JsonWriter writer, IDatabase? db, JsonSerializer serializer)
    {
        if (db == null)
        {
            writer.WriteNull();

            return;
        }

        // Only a DefaultContractResolver can rename keys; any other resolver gives null here, and
        // the C# member names are written as they are.
        var resolver = serializer.ContractResolver as DefaultContractResolver;

        writer.WriteStartObject();

        // For example, CamelCasePropertyNamesContractResolver turns FilePath into filePath.
        writer.WritePropertyName(resolver is null ? nameof(IDatabase.FilePath) : resolver.GetResolvedPropertyName(nameof(IDatabase.FilePath)));
        writer.WriteValue(db.FilePath);

        writer.WritePropertyName(resolver is null ? nameof(IDatabase.JxVersion) : resolver.GetResolvedPropertyName(nameof(IDatabase.JxVersion)));
        writer.WriteValue(db.JxVersion);

        writer.WritePropertyName(resolver is null ? nameof(IDatabase.HasLoaded) : resolver.GetResolvedPropertyName(nameof(IDatabase.HasLoaded)));
        writer.WriteValue(db.HasLoaded);

        // Papers is not a member name, yet it goes through the resolver, so it follows the same
        // naming as the other keys.
        writer.WritePropertyName(resolver?.GetResolvedPropertyName(PaperKey) ?? PaperKey);
        writer.WriteStartArray();

        for (int i = 0; i < db.PaperCount; i++)
        {
            // Each paper goes through the serializer, so a registered IPaper converter writes it.
            serializer.Serialize(writer, db[i]);
        }

        writer.WriteEndArray();

        writer.WriteEndObject();
    }

    public override IDatabase ReadJson(JsonReader reader, Type objectType, IDatabase? existingValue, bool hasExistingValue, JsonSerializer serializer)
    {
        throw new NotSupportedException();
    }
}
