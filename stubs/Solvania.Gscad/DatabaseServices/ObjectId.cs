// Stand-in for the CAD host's object identity types: an ObjectId names an object by its handle
// within one in-memory Database.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Solvania.Gscad.DatabaseServices
{
    /// <summary>
    /// Blittable (one 64-bit value), as native code takes and returns it by value.
    /// </summary>
    public struct Handle
    {
        private readonly long _value;

        public Handle(long value)
        {
            _value = value;
        }

        public long Value => _value;
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        public static readonly ObjectId Null = default;

        private readonly long _handle;

        internal ObjectId(Database database, long handle)
        {
            Database = database;
            _handle = handle;
        }

        public Database Database { get; }

        public Handle Handle => new Handle(_handle);

        public bool IsNull => Database == null || _handle == 0;

        /// <summary>
        /// False once the object is erased.
        /// </summary>
        public bool IsValid => !IsNull && Database.Find(_handle) != null;

        public bool Equals(ObjectId other) => Database == other.Database && _handle == other._handle;

        public override bool Equals(object obj) => obj is ObjectId other && Equals(other);

        public override int GetHashCode() => _handle.GetHashCode();

        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);

        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);

    }

    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
    }

    public class ObjectIdCollection : IEnumerable<ObjectId>
    {
        private readonly List<ObjectId> _ids;

        internal ObjectIdCollection(IEnumerable<ObjectId> ids)
        {
            _ids = new List<ObjectId>(ids);
        }

        public int Count => _ids.Count;

        public ObjectId this[int index] => _ids[index];

        public IEnumerator<ObjectId> GetEnumerator() => _ids.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
