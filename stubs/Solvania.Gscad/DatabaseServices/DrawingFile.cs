// Stand-in for the CAD host's drawing file format. The stand-in's own plain format is JSON lines:
// a header with the database's root ids, then one object per line, "$type" naming its class;
// an ObjectId is written as its handle, a TypedValue as [code, value].
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Solvania.Gscad.DatabaseServices
{
    internal static class DrawingFile
    {
        private const string Format = "gscad-stub-drawing 1";

        private class Header
        {
            public string Format { get; set; }

            public long NextHandle { get; set; }

            public ObjectId BlockTableId { get; set; }

            public ObjectId NamedObjectsDictionaryId { get; set; }

            public ObjectId TextStyleTableId { get; set; }

            public ObjectId Textstyle { get; set; }
        }

        public static void Write(Database database, string path)
        {
            var settings = Settings(database);
            var header = new Header
            {
                Format = Format,
                NextHandle = database.NextHandle,
                BlockTableId = database.BlockTableId,
                NamedObjectsDictionaryId = database.NamedObjectsDictionaryId,
                TextStyleTableId = database.TextStyleTableId,
                Textstyle = database.Textstyle,
            };
            var lines = new[] { JsonConvert.SerializeObject(header, settings) }
                .Concat(database.Objects.Select(o => JsonConvert.SerializeObject(o, typeof(DBObject), settings)));
            File.WriteAllLines(path, lines, new UTF8Encoding(false));
        }

        public static void Read(Database database, string path)
        {
            var settings = Settings(database);
            var lines = File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Trim().Length > 0).ToList();
            var header = lines.Count > 0 ? JsonConvert.DeserializeObject<Header>(lines[0], settings) : null;
            if (header?.Format != Format) throw new InvalidDataException($"Not a drawing file: {path}");
            foreach (var line in lines.Skip(1))
            {
                database.Register(JsonConvert.DeserializeObject<DBObject>(line, settings));
            }

            database.NextHandle = header.NextHandle;
            database.BlockTableId = header.BlockTableId;
            database.NamedObjectsDictionaryId = header.NamedObjectsDictionaryId;
            database.TextStyleTableId = header.TextStyleTableId;
            database.Textstyle = header.Textstyle;
        }

        private static JsonSerializerSettings Settings(Database database) => new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ShortNameBinder(),
            Converters = { new ObjectIdConverter(database), new TypedValueConverter() },
        };

        /// <summary>
        /// Names classes of this namespace without namespace or assembly.
        /// </summary>
        private class ShortNameBinder : ISerializationBinder
        {
            public Type BindToType(string assemblyName, string typeName) =>
                typeof(DBObject).Assembly.GetType(typeof(DBObject).Namespace + "." + typeName) ?? throw new InvalidDataException("Unknown object type " + typeName);

            public void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                assemblyName = null;
                typeName = serializedType.Name;
            }
        }

        private class ObjectIdConverter : JsonConverter<ObjectId>
        {
            private readonly Database _database;

            public ObjectIdConverter(Database database)
            {
                _database = database;
            }

            public override void WriteJson(JsonWriter writer, ObjectId value, JsonSerializer serializer) =>
                writer.WriteValue(value.IsNull ? 0 : value.Handle.Value);

            public override ObjectId ReadJson(JsonReader reader, Type objectType, ObjectId existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var handle = Convert.ToInt64(reader.Value);
                return handle == 0 ? ObjectId.Null : new ObjectId(_database, handle);
            }
        }

        /// <summary>
        /// The code decides the value's type when read back: 1070 a short, 1005 a handle, 1040 and
        /// 10..59 a double, any other a string.
        /// </summary>
        private class TypedValueConverter : JsonConverter<TypedValue>
        {
            public override void WriteJson(JsonWriter writer, TypedValue value, JsonSerializer serializer)
            {
                writer.WriteStartArray();
                writer.WriteValue(value.TypeCode);
                if (value.Value is Handle handle) writer.WriteValue(handle.Value);
                else writer.WriteValue(value.Value);
                writer.WriteEndArray();
            }

            public override TypedValue ReadJson(JsonReader reader, Type objectType, TypedValue existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                var array = JArray.Load(reader);
                var code = array[0].Value<int>();
                var value = array[1];
                switch (code)
                {
                    case (int)DxfCode.ExtendedDataInteger16:
                        return new TypedValue(code, value.Value<short>());
                    case (int)DxfCode.ExtendedDataHandle:
                        return new TypedValue(code, new Handle(value.Value<long>()));
                    case (int)DxfCode.ExtendedDataReal:
                    case int c when c >= 10 && c <= 59:
                        return new TypedValue(code, value.Value<double>());
                    default:
                        return new TypedValue(code, value.Value<string>());
                }
            }
        }
    }
}
