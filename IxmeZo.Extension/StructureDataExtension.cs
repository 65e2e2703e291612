/*
 * Adds Dump extension methods that turn each structure interface into a JSON string with
 * Newtonsoft.Json. Each Dump rejects null, then gives SerializeObject the pairs of interface type
 * and converter type that its object graph may need. SerializeObject adds a converter only when
 * neither the given settings nor JsonConvert.DefaultSettings already holds one that claims the
 * interface, so a converter the caller has set up is not replaced.
 */
using IxmeZo.Extension.Converter;

using Newtonsoft.Json;

namespace IxmeZo.Extension;

public static class StructureDataExtension
{
    /// <summary>
    /// Returns false for null settings; otherwise returns true when any registered converter's
    /// CanConvert accepts the interface type.
    /// </summary>
    private static bool CanConvert(Type interfaceType, JsonSerializerSettings? settings)
    {
        return settings is not null && settings.Converters.Any(converter => converter.CanConvert(interfaceType));
    }

    /// <summary>
    /// The settings passed in are changed: converters added here stay in the caller's object, so a
    /// second Dump with the same settings finds them and adds nothing.
    /// </summary>
    private static string SerializeObject(object obj, JsonSerializerSettings? settings, params (Type Key, Type Value)[] types)
    {
        // With no settings, a fresh object is made, so every listed converter is added unless the
        // defaults already cover it.
        settings = settings ?? new JsonSerializerSettings();
        // DefaultSettings is a factory that is invoked once here; it is null when no defaults are
        // set.
        JsonSerializerSettings? defaultSettings = JsonConvert.DefaultSettings?.Invoke();

        foreach ((Type useType, Type converterType) in types)
        {
            // Example: if DefaultSettings registers its own ITitle converter, dumping a paper
            // skips TitleConverter, and JsonConvert then uses the default one.
            if (CanConvert(useType, settings) || CanConvert(useType, defaultSettings))
            {
                continue;
            }

            // Each converter is made with its parameterless constructor; the cast requires every
            // listed type to derive from JsonConverter.
            settings.Converters.Add((JsonConverter)Activator.CreateInstance(converterType)!);
        }

        return JsonConvert.SerializeObject(obj, settings);
    }

    public static string Dump(this ITitle title, JsonSerializerSettings? settings = null)
    {
        // Null is rejected up front, so Dump never returns the JSON text null for a missing
        // object.
        if (title == null)
        {
            throw new ArgumentNullException(nameof(title));
        }

        return SerializeObject(title, settings, (typeof(ITitle), typeof(TitleConverter)));
    }

    public static string Dump(this IBomRow bomRow, JsonSerializerSettings? settings = null)
    {
        if (bomRow == null)
        {
            throw new ArgumentNullException(nameof(bomRow));
        }

        return SerializeObject(bomRow, settings, (typeof(IBomRow), typeof(BomRowConverter)));
    }

    public static string Dump(this IBom bom, JsonSerializerSettings? settings = null)
    {
        if (bom == null)
        {
            throw new ArgumentNullException(nameof(bom));
        }

        // The bom converter writes each row through the serializer, so the row converter is
        // registered as well.
        return SerializeObject(bom, settings, (typeof(IBom), typeof(BomConverter)), (typeof(IBomRow), typeof(BomRowConverter)));
    }

    public static string Dump(this ICsl csl, JsonSerializerSettings? settings = null)
    {
        if (csl == null)
        {
            throw new ArgumentNullException(nameof(csl));
        }

        return SerializeObject(csl, settings, (typeof(ICsl), typeof(CslConverter)));
    }

    public static string Dump(this IDhl dhl, JsonSerializerSettings? settings = null)
    {
        if (dhl == null)
        {
            throw new ArgumentNullException(nameof(dhl));
        }

        return SerializeObject(dhl, settings, (typeof(IDhl), typeof(DhlConverter)));
    }

    public static string Dump(this IFjl fjl, JsonSerializerSettings? settings = null)
    {
        if (fjl == null)
        {
            throw new ArgumentNullException(nameof(fjl));
        }

        return SerializeObject(fjl, settings, (typeof(IFjl), typeof(FjlConverter)));
    }

    public static string Dump(this IFrame frame, JsonSerializerSettings? settings = null)
    {
        if (frame == null)
        {
            throw new ArgumentNullException(nameof(frame));
        }

        return SerializeObject(frame, settings, (typeof(IFrame), typeof(FrameConverter)));
    }

    public static string Dump(this IPaper paper, JsonSerializerSettings? settings = null)
    {
        if (paper == null)
        {
            throw new ArgumentNullException(nameof(paper));
        }

        // A paper's properties go through the serializer, so a converter is listed for each type
        // that may appear below it; the order only decides the insertion order of those that get
        // added.
        return SerializeObject(
            paper,
            settings,
            (typeof(IPaper), typeof(PaperConverter)),
            (typeof(IFrame), typeof(FrameConverter)),
            (typeof(ITitle), typeof(TitleConverter)),
            (typeof(IBom), typeof(BomConverter)),
            (typeof(IBomRow), typeof(BomRowConverter)),
            (typeof(IFjl), typeof(FjlConverter)),
            (typeof(IDhl), typeof(DhlConverter)),
            (typeof(ICsl), typeof(CslConverter)));
    }

    public static string Dump(this IDatabase db, JsonSerializerSettings? settings = null)
    {
        if (db == null)
        {
            throw new ArgumentNullException(nameof(db));
        }

        // This is the same list as for a paper with the database converter in front, because each
        // paper inside is written through the serializer.
        return SerializeObject(
            db,
            settings,
            (typeof(IDatabase), typeof(DatabaseConverter)),
            (typeof(IPaper), typeof(PaperConverter)),
            (typeof(IFrame), typeof(FrameConverter)),
            (typeof(ITitle), typeof(TitleConverter)),
            (typeof(IBom), typeof(BomConverter)),
            (typeof(IBomRow), typeof(BomRowConverter)),
            (typeof(IFjl), typeof(FjlConverter)),
            (typeof(IDhl), typeof(DhlConverter)),
            (typeof(ICsl), typeof(CslConverter)));
    }
}
