/*
 * Reads and writes drawing data through the host CAD database API: Xrecord data under a named
 * dictionary, block attribute values, and extended data built from named values. Dictionary
 * lookups go from the root named objects dictionary to a named dictionary and then to a record. A
 * missing link along that path comes back as ObjectId.Null or null instead of an error. Attribute
 * reads and writes each run in their own transaction on the block reference's database. Writes
 * pair each attribute reference with the block definition's attribute definition of the same tag
 * and pass both to an IAttributeAlignmentUpdater.
 */
using System.Runtime.InteropServices;
using Solvania.Gscad.ApplicationServices.Core;
using Solvania.Gscad.DatabaseServices;

namespace IxmeZo.Common;

public static class CadUtil
{
    /// <summary>
    /// A missing dictionary or record along the path gives null.
    /// </summary>
    public static TypedValue[]? GetRecordDataFromNamedDictionary(string dictionaryName, string recordName,
        Database db)
    {
        try
        {
            // A Null id needs no check here, because OpenForRead returns null for an invalid id,
            // so xrecord?. yields null.
            var recordId = GetRecordIdFromNamedDictionary(dictionaryName, recordName, db);
            var xrecord = recordId.OpenForRead<Xrecord>();
            return xrecord?.Data.AsArray();
        }
        catch (NullReferenceException)
        {
            return null;
        }
    }

    /// <summary>
    /// Returns ObjectId.Null when the named dictionary cannot be opened or holds no such record.
    /// </summary>
    public static ObjectId GetRecordIdFromNamedDictionary(string dictionaryName, string recordName, Database db)
    {
        try
        {
            var namedDictionaryId = GetNamedDictionaryId(dictionaryName, db);
            // When the dictionary is missing, the id is Null and OpenForRead gives null, so
            // Contains throws the NullReferenceException caught below, which returns
            // ObjectId.Null.
            var namedDictionary = namedDictionaryId.OpenForRead<DBDictionary>();
            return namedDictionary.Contains(recordName) ? namedDictionary.GetAt(recordName) : ObjectId.Null;
        }
        catch (NullReferenceException)
        {
            return ObjectId.Null;
        }
    }

    public static ObjectId GetNamedDictionaryId(string dictionaryName, Database db)
    {
        var namedObjectsDictionary = db.NamedObjectsDictionaryId.OpenForRead<DBDictionary>();
        if (!namedObjectsDictionary.Contains(dictionaryName)) return ObjectId.Null;
        return namedObjectsDictionary.GetAt(dictionaryName);
    }

    public static void GetAttributes([In] ObjectId blockReferenceId, [Out] Dictionary<string, string> result)
    {
        // Cleared first so the caller's dictionary holds only this block's attributes, and it
        // stays empty on the early returns.
        result.Clear();
        if (!blockReferenceId.IsValid) return;
        // This transaction is only read from and is never committed.
        using var trans = blockReferenceId.Database.TransactionManager.StartTransaction();
        var br = blockReferenceId.OpenForRead<BlockReference>(trans);
        if (br == null) return;
        foreach (ObjectId id in br.AttributeCollection)
            try
            {
                var reference = id.OpenForRead<AttributeReference>(trans);
                // A repeated tag makes Add throw, and the catch skips it, so the first value seen
                // for a tag is kept.
                result.Add(reference.Tag, reference.TextString);
            }
            catch
            {
                /* ignored */
            }
    }

    public static void UpdateAttributes(ObjectId blockReferenceId, Dictionary<string, string> items,
        IAttributeAlignmentUpdater updater)
    {
        if (!blockReferenceId.IsValid || updater == null) return;
        using var trans = blockReferenceId.Database.TransactionManager.StartTransaction();
        var br = blockReferenceId.OpenForRead<BlockReference>(trans);
        if (br == null) return;
        // The definitions are opened in this transaction, so they are used only while it is open.
        var defs = GetAttributeDefinitions(br.BlockTableRecord, trans);
        // Set once, because every attribute of this block shares the same insertion point.
        updater.BlockReferencePosition = br.Position;
        foreach (ObjectId id in br.AttributeCollection)
        {
            var reference = id.OpenForWrite<AttributeReference>(trans);
            if (reference == null) continue;
            // Tags missing from items are left unchanged, and a tag in items with no matching
            // attribute is ignored.
            if (!items.ContainsKey(reference.Tag)) continue;
            reference.TextString = items[reference.Tag];
            if (defs.ContainsKey(reference.Tag))
            {
                // The same updater is reused, with Reference and Definition overwritten before
                // each Update, so it sees one pair at a time.
                updater.Reference = reference;
                updater.Definition = defs[reference.Tag];
                updater.Update();
            }
        }

        // Reached only after the loop, so the early returns above leave nothing committed.
        trans.Commit();
    }

    /// <summary>
    /// Example: headers ["Name","Qty"] with items {Name: "Bolt"} give, after the application name,
    /// 0,"Name",1,"Bolt",2,"Qty",3,"". Header i takes the even index 2i for its name and the odd
    /// index 2i+1 for its value. A header missing from items gets an empty string, so there are
    /// always four values per header.
    /// </summary>
    public static ResultBuffer MakeXDataForBomRow(this IList<string> headerNames, IDictionary<string, string> items)
    {
        var xdata = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "HC_BOMRECORDER"));
        for (var i = 0; i < headerNames.Count; i++)
        {
            xdata.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, i * 2));
            xdata.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, headerNames[i]));
            xdata.Add(new TypedValue((int)DxfCode.ExtendedDataInteger16, i * 2 + 1));
            xdata.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString,
                items.TryGetValue(headerNames[i], out var item) ? item : ""));
        }

        return xdata;
    }

    public static void WriteMessage(string msg)
    {
        // Each ?. link makes this a no-op when there is no document manager, active document or
        // editor.
        Application.DocumentManager?.MdiActiveDocument?.Editor?.WriteMessage(msg);
    }

    public static Dictionary<string, AttributeDefinition> GetAttributeDefinitions(ObjectId blockDefineId,
        Transaction trans)
    {
        var ret = new Dictionary<string, AttributeDefinition>();
        var blockDefinition = blockDefineId.OpenForRead<BlockTableRecord>(trans);
        // An invalid id, a missing block or a block without attribute definitions gives an empty
        // dictionary.
        if (blockDefinition == null || !blockDefinition.HasAttributeDefinitions) return ret;
        foreach (ObjectId id in blockDefinition)
        {
            // Entities that are not attribute definitions come back null from the as-cast in
            // OpenFor and are skipped.
            var definition = id.OpenForRead<AttributeDefinition>(trans);
            if (definition == null) continue;
            // Indexer assignment, so a repeated tag keeps the last definition instead of throwing.
            ret[definition.Tag] = definition;
        }

        return ret;
    }
}
