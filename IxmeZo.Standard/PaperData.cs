/*
 * Plain holder for one drawing sheet: its group name, insertion position, lower-left and
 * upper-right corners, the object ids of its group, frame, title, BOM and other related entities,
 * and a frame dictionary id. ComVisible(false) keeps it out of COM.
 */
namespace IxmeZo.Standard
{
    using System.Runtime.InteropServices;
    using Solvania.Gscad.Geometry;
    using Solvania.Gscad.DatabaseServices;

    [ComVisible(false)]
    class PaperData
    {
        public string GroupName { get; set; }

        public Point3d Position { get; set; }

        public Point3d LeftBottomPoint { get; set; }

        public Point3d RightTopPoint { get; set; }

        public ObjectId GroupId { get; set; }

        public ObjectId FrameId { get; set; }

        public ObjectId TitleId { get; set; }

        public ObjectId FjlId { get; set; }

        public ObjectId DhlId { get; set; }

        public ObjectId CslId { get; set; }

        public ObjectId BomIdInGroup { get; set; }

        public ObjectId FrameDictId { get; set; }
    }
}
