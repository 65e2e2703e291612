/*
 * Opens database objects by id as a given type, returning null instead of throwing when the id is
 * invalid or the object is of another type. The overload without a transaction starts its own.
 */
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Runtime;

namespace IxmeZo;

public static partial class ObjectIdExtension
{
    public static T? OpenForRead<T>(this ObjectId id, Transaction transaction) where T : DBObject
    {
        return OpenFor<T>(id, transaction, OpenMode.ForRead);
    }

    public static T? OpenForRead<T>(this ObjectId id) where T : DBObject
    {
        if (!id.IsValid) return default;
        // This transaction is disposed, without Commit, before the caller receives the object.
        using var trans = id.Database.TransactionManager.StartTransaction();
        return OpenForRead<T>(id, trans);
    }

    public static T? OpenForWrite<T>(this ObjectId id, Transaction transaction) where T : DBObject
    {
        return OpenFor<T>(id, transaction, OpenMode.ForWrite);
    }

    /// <summary>
    /// Null for an invalid or erased id, or when the object is not a T.
    /// </summary>
    private static T? OpenFor<T>(ObjectId id, Transaction transaction, OpenMode mode) where T : DBObject
    {
        return id.IsValid ? transaction.GetObject(id, mode) as T : null;
    }
}
