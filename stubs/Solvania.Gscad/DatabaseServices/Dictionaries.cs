// Stand-in for the CAD host's non-graphical objects: dictionaries, Xrecords and groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Solvania.Gscad.DatabaseServices
{
    public struct DBDictionaryEntry
    {
        [JsonConstructor]
        public DBDictionaryEntry(string key, ObjectId value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public ObjectId Value { get; }
    }

    /// <summary>
    /// Entries keep the order they were added in; keys ignore case.
    /// </summary>
    public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
    {
        [JsonProperty("Entries")]
        private List<DBDictionaryEntry> _entries = new List<DBDictionaryEntry>();

        public int Count => _entries.Count;

        public bool Contains(string key) => IndexOf(key) >= 0;

        /// <summary>
        /// Throws when there is no such key, as the host does.
        /// </summary>
        public ObjectId GetAt(string key)
        {
            var index = IndexOf(key);
            return index < 0 ? throw new KeyNotFoundException($"No key '{key}' in the dictionary") : _entries[index].Value;
        }

        /// <summary>
        /// Adds the object to the database when it is new; an object already under the key is erased.
        /// </summary>
        public ObjectId SetAt(string key, DBObject value)
        {
            var id = value.Database == null ? Database.Add(value, ObjectId) : value.ObjectId;
            var index = IndexOf(key);
            if (index < 0)
            {
                _entries.Add(new DBDictionaryEntry(key, id));
                return id;
            }

            var old = _entries[index].Value;
            _entries[index] = new DBDictionaryEntry(key, id);
            if (old != id && old.IsValid) Database.Find(old.Handle.Value).Erase();
            return id;
        }

        public IEnumerator<DBDictionaryEntry> GetEnumerator() => _entries.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal override void OnChildErased(ObjectId id) => _entries.RemoveAll(e => e.Value == id);

        protected override void OnErased()
        {
            foreach (var entry in _entries.Where(e => e.Value.IsValid).ToList())
            {
                Database.Find(entry.Value.Handle.Value).Erase();
            }
        }

        internal override DBObject CloneUnowned() => throw new NotSupportedException("Dictionaries are not copied");

        private int IndexOf(string key) => _entries.FindIndex(e => string.Equals(e.Key, key, StringComparison.OrdinalIgnoreCase));
    }

    public class Xrecord : DBObject
    {
        [JsonProperty("Data")]
        private List<TypedValue> _data = new List<TypedValue>();

        public ResultBuffer Data
        {
            get => new ResultBuffer(_data.ToArray());
            set => _data = value?.AsArray().ToList() ?? new List<TypedValue>();
        }
    }

    /// <summary>
    /// A named set of entities, kept in the "ACAD_GROUP" dictionary of the named objects dictionary.
    /// </summary>
    public class Group : DBObject
    {
        [JsonProperty("Entities")]
        private List<ObjectId> _entities = new List<ObjectId>();

        public void Append(ObjectId id) => _entities.Add(id);

        /// <summary>
        /// Erased entities are left out.
        /// </summary>
        public ObjectId[] GetAllEntityIds() => _entities.Where(id => id.IsValid).ToArray();
    }
}
