// Stand-in for the CAD host's database objects: every object of the in-memory drawing database
// derives from DBObject (handle, owner, XData per application, extension dictionary, erase).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.Runtime;

namespace Solvania.Gscad.DatabaseServices
{
    [JsonObject(MemberSerialization.OptIn)]
    public abstract class DBObject : DisposableWrapper
    {
        [JsonProperty("Handle")]
        internal long HandleValue;

        [JsonProperty("XData")]
        private List<TypedValue> _xdata = new List<TypedValue>();

        private bool _isWriteEnabled;

        protected DBObject()
        {
        }

        protected DBObject(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        public Database Database { get; internal set; }

        public ObjectId ObjectId => Database == null ? ObjectId.Null : new ObjectId(Database, HandleValue);

        public ObjectId Id => ObjectId;

        public Handle Handle => new Handle(HandleValue);

        [JsonProperty]
        public ObjectId OwnerId { get; internal set; }

        [JsonProperty]
        public ObjectId ExtensionDictionary { get; private set; }

        /// <summary>
        /// A new object is writable until it is added to a database; then only when opened for write.
        /// </summary>
        public bool IsWriteEnabled
        {
            get => Database == null || _isWriteEnabled;
            internal set => _isWriteEnabled = value;
        }

        /// <summary>
        /// All applications' data, each group led by its 1001 application name; null when there is
        /// none. Setting it replaces the data of each application the buffer names; an application
        /// given with no values loses its data.
        /// </summary>
        public ResultBuffer XData
        {
            get => _xdata.Count == 0 ? null : new ResultBuffer(_xdata.ToArray());
            set
            {
                foreach (var group in SplitByApplication(value?.AsArray() ?? new TypedValue[0]))
                {
                    var existing = SplitByApplication(_xdata.ToArray()).Where(g => !SameApplication(g, group)).ToList();
                    if (group.Count > 1) existing.Add(group);
                    _xdata = existing.SelectMany(g => g).ToList();
                }
            }
        }

        public ResultBuffer GetXDataForApplication(string applicationName)
        {
            var group = SplitByApplication(_xdata.ToArray())
                .FirstOrDefault(g => string.Equals((string)g[0].Value, applicationName, StringComparison.OrdinalIgnoreCase));
            return group == null ? null : new ResultBuffer(group.ToArray());
        }

        public void CreateExtensionDictionary()
        {
            if (!ExtensionDictionary.IsNull) return;
            ExtensionDictionary = Database.Add(new DBDictionary(), ObjectId);
        }

        public void UpgradeOpen() => IsWriteEnabled = true;

        public void DowngradeOpen() => IsWriteEnabled = false;

        public void Erase() => Erase(true);

        /// <summary>
        /// Removes the object, its extension dictionary and what it owns; ids of it stop being valid.
        /// </summary>
        public void Erase(bool erasing)
        {
            if (!erasing || Database == null) return;
            var id = ObjectId;
            Database.Remove(this);
            if (OwnerId.IsValid) Database.Find(OwnerId.Handle.Value).OnChildErased(id);
            if (ExtensionDictionary.IsValid) Database.Find(ExtensionDictionary.Handle.Value).Erase();
            OnErased();
        }

        internal virtual void OnChildErased(ObjectId id)
        {
        }

        protected virtual void OnErased()
        {
        }

        /// <summary>
        /// A copy that belongs to no database yet.
        /// </summary>
        internal virtual DBObject CloneUnowned()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.Database = null;
            copy.HandleValue = 0;
            copy.OwnerId = ObjectId.Null;
            copy.ExtensionDictionary = ObjectId.Null;
            copy._xdata = new List<TypedValue>(_xdata);
            return copy;
        }

        private static List<List<TypedValue>> SplitByApplication(TypedValue[] values)
        {
            var groups = new List<List<TypedValue>>();
            foreach (var value in values)
            {
                if (value.TypeCode == (int)DxfCode.ExtendedDataRegAppName) groups.Add(new List<TypedValue>());
                if (groups.Count == 0) throw new ArgumentException("XData must start with an application name");
                groups[groups.Count - 1].Add(value);
            }

            return groups;
        }

        private static bool SameApplication(List<TypedValue> a, List<TypedValue> b) =>
            string.Equals((string)a[0].Value, (string)b[0].Value, StringComparison.OrdinalIgnoreCase);
    }

    public abstract class Entity : DBObject
    {
        protected Entity()
        {
        }

        protected Entity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }

        [JsonProperty]
        public string Layer { get; set; }

        public virtual Extents3d GeometricExtents => throw new InvalidOperationException("The entity has no extents");

        /// <summary>
        /// Null when the entity has no extents.
        /// </summary>
        public virtual Extents3d? Bounds => GeometricExtents;

        public virtual void TransformBy(Matrix3d transform)
        {
        }
    }

    /// <summary>
    /// A line segment: the geometry of frames and table rows in the stand-in's drawings.
    /// </summary>
    public class Line : Entity
    {
        public Line()
        {
        }

        public Line(Point3d startPoint, Point3d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        [JsonProperty]
        public Point3d StartPoint { get; set; }

        [JsonProperty]
        public Point3d EndPoint { get; set; }

        public override Extents3d GeometricExtents => new Extents3d(StartPoint, StartPoint).Union(new Extents3d(EndPoint, EndPoint));

        public override void TransformBy(Matrix3d transform)
        {
            StartPoint = StartPoint.TransformBy(transform);
            EndPoint = EndPoint.TransformBy(transform);
        }
    }
}
