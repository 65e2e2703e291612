// Stand-in for the CAD host's symbol tables, block definitions, block references and text styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Solvania.Gscad.Geometry;

namespace Solvania.Gscad.DatabaseServices
{
    public abstract class SymbolTableRecord : DBObject
    {
        [JsonProperty]
        public string Name { get; set; }
    }

    public abstract class SymbolTable : DBObject
    {
        [JsonProperty("Records")]
        private List<ObjectId> _records = new List<ObjectId>();

        public bool Has(string name) => !this[name].IsNull;

        /// <summary>
        /// ObjectId.Null when no record has the name; names ignore case.
        /// </summary>
        public ObjectId this[string name] => _records.Where(id => id.IsValid)
            .FirstOrDefault(id => string.Equals(((SymbolTableRecord)Database.Find(id.Handle.Value)).Name, name, StringComparison.OrdinalIgnoreCase));

        public ObjectId Add(SymbolTableRecord record)
        {
            var id = Database.Add(record, ObjectId);
            _records.Add(id);
            return id;
        }

        internal override void OnChildErased(ObjectId id) => _records.Remove(id);
    }

    public class BlockTable : SymbolTable
    {
    }

    public class TextStyleTable : SymbolTable
    {
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        [JsonProperty]
        public double XScale { get; set; } = 1.0;
    }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
    {
        public const string ModelSpace = "*Model_Space";

        [JsonProperty("Entities")]
        private List<ObjectId> _entities = new List<ObjectId>();

        [JsonProperty]
        public bool IsLayout { get; set; }

        [JsonProperty]
        public ObjectId LayoutId { get; set; }

        public bool HasAttributeDefinitions => Entities.Any(e => e is AttributeDefinition);

        public ObjectId AppendEntity(Entity entity)
        {
            var id = Database.Add(entity, ObjectId);
            _entities.Add(id);
            return id;
        }

        /// <summary>
        /// The references to this block anywhere in the database, oldest first.
        /// </summary>
        public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity) =>
            new ObjectIdCollection(Database.Objects.OfType<BlockReference>().Where(r => r.BlockTableRecord == ObjectId).Select(r => r.ObjectId));

        public IEnumerator<ObjectId> GetEnumerator() => _entities.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal IEnumerable<Entity> Entities => _entities.Where(id => id.IsValid).Select(id => (Entity)Database.Find(id.Handle.Value));

        internal override void OnChildErased(ObjectId id) => _entities.Remove(id);

        protected override void OnErased()
        {
            foreach (var entity in Entities.ToList()) entity.Erase();
        }
    }

    public class BlockReference : Entity
    {
        [JsonProperty("Attributes")]
        private List<ObjectId> _attributes = new List<ObjectId>();

        [JsonProperty("Scale")]
        private double _scale = 1.0;

        [JsonConstructor]
        private BlockReference()
        {
        }

        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        /// <summary>
        /// Setting it moves the reference alone; TransformBy also moves its attributes.
        /// </summary>
        [JsonProperty]
        public Point3d Position { get; set; }

        [JsonProperty]
        public ObjectId BlockTableRecord { get; private set; }

        /// <summary>
        /// In this stub only the X factor is kept, so a non-uniform scale is lost; a real block
        /// reference keeps all three factors.
        /// </summary>
        public Scale3d ScaleFactors
        {
            get => new Scale3d(_scale);
            set => _scale = value.X;
        }

        /// <summary>
        /// In this stub the transform has no rotation or normal, unlike a real block reference's.
        /// </summary>
        public Matrix3d BlockTransform => Matrix3d.Placement(Position, _scale);

        public AttributeCollection AttributeCollection => new AttributeCollection(this);

        /// <summary>
        /// The block's drawn entities (not its attribute definitions) placed by the block transform,
        /// with the reference's attributes.
        /// </summary>
        public override Extents3d GeometricExtents
        {
            get
            {
                var block = BlockTableRecord.IsValid ? (BlockTableRecord)BlockTableRecord.Database.Find(BlockTableRecord.Handle.Value) : null;
                var parts = (block?.Entities.Where(e => !(e is AttributeDefinition)).Select(e => e.Bounds?.TransformBy(BlockTransform)) ?? Enumerable.Empty<Extents3d?>())
                    .Concat(Attributes.Select(a => a.Bounds))
                    .Where(e => e.HasValue).Select(e => e.Value).ToList();
                if (parts.Count == 0) throw new InvalidOperationException("The block reference has no extents");
                return parts.Aggregate((a, b) => a.Union(b));
            }
        }

        public override void TransformBy(Matrix3d transform)
        {
            Position = Position.TransformBy(transform);
            _scale *= transform.GetScale();
            foreach (var attribute in Attributes) attribute.TransformBy(transform);
        }

        internal IEnumerable<AttributeReference> Attributes =>
            _attributes.Where(id => id.IsValid).Select(id => (AttributeReference)Database.Find(id.Handle.Value));

        internal List<ObjectId> AttributeIds => _attributes;

        internal override void OnChildErased(ObjectId id) => _attributes.Remove(id);

        protected override void OnErased()
        {
            foreach (var attribute in Attributes.ToList()) attribute.Erase();
        }

        internal override DBObject CloneUnowned()
        {
            var copy = (BlockReference)base.CloneUnowned();
            copy._attributes = new List<ObjectId>();
            return copy;
        }
    }

    public class AttributeCollection : IEnumerable<ObjectId>
    {
        private readonly BlockReference _owner;

        internal AttributeCollection(BlockReference owner)
        {
            _owner = owner;
        }

        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            var id = _owner.Database.Add(attribute, _owner.ObjectId);
            _owner.AttributeIds.Add(id);
            return id;
        }

        public IEnumerator<ObjectId> GetEnumerator() => _owner.AttributeIds.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
