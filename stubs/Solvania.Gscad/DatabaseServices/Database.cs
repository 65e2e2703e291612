// Stand-in for the CAD host's drawing database: objects kept in memory by handle, read from and
// saved to drawing files in the stand-in's own plain format (DrawingFile.cs), whatever their
// extension. No undo: changes take effect when made, and a transaction only tracks write opens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Solvania.Gscad.Runtime;

namespace Solvania.Gscad.DatabaseServices
{
    public enum FileOpenMode
    {
        OpenForReadAndReadShare = 1,
    }

    public class Database : DisposableWrapper
    {
        private static long _lastNativeId;

        private readonly Dictionary<long, DBObject> _objects = new Dictionary<long, DBObject>();

        /// <summary>
        /// With buildDefaultDrawing, the database starts with a model space, its layout, the named
        /// objects dictionary with an empty group dictionary, and the "Standard" text style;
        /// otherwise it is empty until ReadDwgFile.
        /// </summary>
        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            // The native modules know a database by this value.
            UnmanagedObject = new IntPtr(Interlocked.Increment(ref _lastNativeId));
            AutoDelete = true;
            TransactionManager = new TransactionManager();
            if (!buildDefaultDrawing) return;

            BlockTableId = Add(new BlockTable(), ObjectId.Null);
            var blockTable = (BlockTable)Find(BlockTableId.Handle.Value);
            var modelSpaceId = blockTable.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace, IsLayout = true });
            var modelSpace = (BlockTableRecord)Find(modelSpaceId.Handle.Value);
            modelSpace.LayoutId = Add(new Layout { LayoutName = "Model", BlockTableRecordId = modelSpaceId }, modelSpaceId);
            NamedObjectsDictionaryId = Add(new DBDictionary(), ObjectId.Null);
            ((DBDictionary)Find(NamedObjectsDictionaryId.Handle.Value)).SetAt("ACAD_GROUP", new DBDictionary());
            TextStyleTableId = Add(new TextStyleTable(), ObjectId.Null);
            Textstyle = ((TextStyleTable)Find(TextStyleTableId.Handle.Value)).Add(new TextStyleTableRecord { Name = "Standard" });
        }

        public ObjectId BlockTableId { get; internal set; }

        public ObjectId NamedObjectsDictionaryId { get; internal set; }

        public ObjectId TextStyleTableId { get; internal set; }

        /// <summary>
        /// The current text style, given to texts added without one.
        /// </summary>
        public ObjectId Textstyle { get; internal set; }

        public string Filename { get; private set; } = "";

        public TransactionManager TransactionManager { get; }

        internal long NextHandle { get; set; } = 1;

        internal IEnumerable<DBObject> Objects => _objects.Values.OrderBy(o => o.HandleValue).ToList();

        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            var path = Path.GetFullPath(fileName);
            DrawingFile.Read(this, path);
            Filename = path;
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(Filename)) throw new InvalidOperationException("The database has no file name");
            DrawingFile.Write(this, Filename);
        }

        /// <summary>
        /// Copies the model space entities of another database into a block definition of this one
        /// named blockName, replacing the entities of an existing one. Text styles are matched by name,
        /// else the current style is taken. Returns the block definition.
        /// </summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            var blockTable = (BlockTable)Find(BlockTableId.Handle.Value);
            var blockId = blockTable.Has(blockName) ? blockTable[blockName] : blockTable.Add(new BlockTableRecord { Name = blockName });
            var block = (BlockTableRecord)Find(blockId.Handle.Value);
            foreach (var entity in block.Entities.ToList()) entity.Erase();

            var sourceSpace = (BlockTableRecord)dataBase.Find(SymbolUtilityServices.GetBlockModelSpaceId(dataBase).Handle.Value);
            var styles = (TextStyleTable)Find(TextStyleTableId.Handle.Value);
            foreach (var entity in sourceSpace.Entities)
            {
                var copy = (Entity)entity.CloneUnowned();
                if (copy is DBText text)
                {
                    var styleName = text.TextStyleId.IsValid ? ((SymbolTableRecord)dataBase.Find(text.TextStyleId.Handle.Value)).Name : null;
                    text.TextStyleId = styleName != null && styles.Has(styleName) ? styles[styleName] : Textstyle;
                }

                block.AppendEntity(copy);
            }

            return blockId;
        }

        internal DBObject Find(long handle) => _objects.TryGetValue(handle, out var obj) ? obj : null;

        /// <summary>
        /// Makes the object resident with a new handle under the given owner.
        /// </summary>
        internal ObjectId Add(DBObject obj, ObjectId ownerId)
        {
            obj.HandleValue = NextHandle++;
            Register(obj);
            obj.OwnerId = ownerId;
            if (obj is DBText text && text.TextStyleId.IsNull) text.TextStyleId = Textstyle;
            return obj.ObjectId;
        }

        internal void Register(DBObject obj)
        {
            obj.Database = this;
            _objects[obj.HandleValue] = obj;
        }

        internal void Remove(DBObject obj) => _objects.Remove(obj.HandleValue);

        protected override void DeleteUnmanagedObject() => _objects.Clear();
    }

    public class TransactionManager
    {
        internal TransactionManager()
        {
        }

        public Transaction StartTransaction() => new Transaction();
    }

    public class Transaction : IDisposable
    {
        private readonly List<DBObject> _openedForWrite = new List<DBObject>();

        internal Transaction()
        {
        }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            var obj = id.IsValid ? id.Database.Find(id.Handle.Value) : throw new InvalidOperationException("Invalid or erased object id");
            if (mode == OpenMode.ForWrite && !obj.IsWriteEnabled)
            {
                obj.IsWriteEnabled = true;
                _openedForWrite.Add(obj);
            }

            return obj;
        }

        /// <summary>
        /// Nothing to do: an object is resident once appended or set in a dictionary.
        /// </summary>
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
        }

        public void Commit()
        {
        }

        /// <summary>
        /// Closes the objects this transaction opened for write.
        /// </summary>
        public void Dispose() => _openedForWrite.ForEach(o => o.IsWriteEnabled = false);
    }

    public static class HostApplicationServices
    {
        /// <summary>
        /// The drawing the host is working on; set by the host.
        /// </summary>
        public static Database WorkingDatabase { get; set; }
    }

    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database database) =>
            ((BlockTable)database.Find(database.BlockTableId.Handle.Value))[BlockTableRecord.ModelSpace];
    }
}
