/*
 * Returns the id of block blockName in the current drawing, loading it from an external DWG file
 * when it is absent or isOverride is set.
 */
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace IxmeZo;

public static class ExternalBlockUtil
{
    public static ObjectId LoadDwgBlock(Database curDatabase, string blockName, string externalDwg,
        bool isOverride)
    {
        using (var trans = curDatabase.TransactionManager.StartTransaction())
        {
            var bt = curDatabase.BlockTableId.OpenForRead<BlockTable>(trans);
            if (bt == null) return ObjectId.Null;
            if (bt.Has(blockName) && !isOverride) return bt[blockName];
        }

        using Database db = new Database(false, true);
        // The file is read into a separate database, which is disposed after Insert copies it in.
        db.ReadDwgFile(externalDwg, FileOpenMode.OpenForReadAndReadShare, false, null);
        return curDatabase.Insert(blockName, db, true);
    }
}
