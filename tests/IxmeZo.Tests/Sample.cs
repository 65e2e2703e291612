using Solvania.Gscad.DatabaseServices;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The example's sample drawing: papers "A3-1" (scale 1:1, every block, BOM rows 1 to 3) and "A3-2"
/// (1:2, title and code block only, BOM rows 1 and 2). Each test works on its own copy.
/// </summary>
internal static class Sample
{
    public static string Copy()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory("ixmezo-").FullName, "sample.dwg");
        File.Copy(Path.Combine(AppContext.BaseDirectory, "sample.dwg"), path);
        return path;
    }

    public static (IxmeZo.Application App, IxmeZo.IDatabase Db) Open(bool load = true, string path = null)
    {
        var app = new IxmeZo.Application();
        var db = app.OpenDatabase(path ?? Copy());
        if (load) db.Load();
        return (app, db);
    }

    public static T Get<T>(ObjectId id) where T : DBObject =>
        (T)id.Database.TransactionManager.StartTransaction().GetObject(id, OpenMode.ForRead);

    public static BlockReference[] References(Database db, string blockName)
    {
        var table = Get<BlockTable>(db.BlockTableId);
        return Get<BlockTableRecord>(table[blockName]).GetBlockReferenceIds(true, false).Select(Get<BlockReference>).ToArray();
    }

    public static Dictionary<string, AttributeReference> Attributes(BlockReference reference) =>
        reference.AttributeCollection.Select(Get<AttributeReference>).ToDictionary(a => a.Tag);
}
