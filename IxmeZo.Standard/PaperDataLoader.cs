using System.Collections.Generic;
using System.Linq;
using Solvania.Gscad.DatabaseServices;

namespace IxmeZo.Standard
{
    /// <summary>
    /// Reads each sheet of a drawing into PaperData. A sheet is a group of the drawing's group
    /// dictionary, named as the paper, that holds a frame: a block reference with the frame data
    /// Xrecord "HC_FRAME" in its extension dictionary. The sheet's title, parameter (Csl),
    /// additional (Fjl) and code (Dhl) blocks are the group's block references whose block names
    /// are the frame's style names for them. Its BOM rows live in the group's extension dictionary.
    /// </summary>
    internal class PaperDataLoader
    {
        internal const string FrameDataKey = "HC_FRAME";

        private readonly Solvania.Gscad.DatabaseServices.Database _database;

        public PaperDataLoader(Solvania.Gscad.DatabaseServices.Database database)
        {
            _database = database;
        }

        /// <summary>
        /// In the order of the group dictionary.
        /// </summary>
        public IList<PaperData> PaperDataList { get; } = new List<PaperData>();

        public void Load()
        {
            PaperDataList.Clear();
            using (var trans = _database.TransactionManager.StartTransaction())
            {
                var groupDictionary = _database.NamedObjectsDictionaryId.OpenForRead<DBDictionary>(trans)?.GetAt("ACAD_GROUP").OpenForRead<DBDictionary>(trans);
                foreach (var entry in groupDictionary ?? Enumerable.Empty<DBDictionaryEntry>())
                {
                    var group = entry.Value.OpenForRead<Group>(trans);
                    var blockReferences = group?.GetAllEntityIds().Select(id => id.OpenForRead<BlockReference>(trans)).Where(r => r != null).ToList();
                    var frameReference = blockReferences?.FirstOrDefault(r => GetFrameDataId(r, trans).IsValid);
                    if (frameReference == null)
                    {
                        continue;
                    }

                    var frame = new Frame { FrameDictId = GetFrameDataId(frameReference, trans) };
                    ((ILoadable)frame).Load();
                    ObjectId FindBlock(string blockName) => blockReferences.FirstOrDefault(r =>
                        r.BlockTableRecord.OpenForRead<BlockTableRecord>(trans)?.Name == blockName)?.ObjectId ?? ObjectId.Null;

                    var extents = frameReference.GeometricExtents;
                    PaperDataList.Add(new PaperData
                    {
                        GroupName = entry.Key,
                        GroupId = entry.Value,
                        Position = frameReference.Position,
                        LeftBottomPoint = extents.MinPoint,
                        RightTopPoint = extents.MaxPoint,
                        FrameId = frameReference.ObjectId,
                        FrameDictId = frame.FrameDictId,
                        TitleId = FindBlock(frame.TitleStyleName),
                        CslId = FindBlock(frame.CslStyleName),
                        FjlId = FindBlock(frame.FjlStyleName),
                        DhlId = FindBlock(frame.DhlStyleName),
                        BomIdInGroup = group.ExtensionDictionary,
                    });
                }
            }
        }

        private static ObjectId GetFrameDataId(BlockReference reference, Transaction trans) =>
            reference.ExtensionDictionary.OpenForRead<DBDictionary>(trans) is { } dictionary && dictionary.Contains(FrameDataKey)
                ? dictionary.GetAt(FrameDataKey)
                : ObjectId.Null;
    }
}
