/*
 * Keeps the attribute values of the object at CslId as name/value strings, lets callers replace
 * values of names that Load read, and writes back only the changed names, aligned using the owning
 * paper's frame scale.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;
using IxmeZo.Common;

namespace IxmeZo.Standard
{
    [ClassInterface(ClassInterfaceType.None)]
    [DebuggerDisplay("ItemCount = {ItemCount}")]
    [ComVisible(true)]
    public class Csl : ICsl, ILoadable, IUpdateable, ITreeStyle
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();
        /// <summary>
        /// Names changed since the last Update.
        /// </summary>
        private readonly HashSet<string> _modifiedItems = new HashSet<string>();

        #region ctor

        internal Csl() { }

        #endregion

        #region ICsl Members

        public string this[string key] {
            get => _items[key];
            set
            {
                // Only names read by Load can be set, and a new name throws KeyNotFoundException.
                // Assigning an equal value does not mark the key.
                if (!_items.ContainsKey(key))
                {
                    throw new KeyNotFoundException("Key: " + key + " not found in Csl");
                }
                if (_items[key] == value)
                {
                    return;
                }
                _items[key] = value;
                _modifiedItems.Add(key);
            }
        }

        public int ItemCount => _items.Count;

        public string[] Names => _items.Keys.AsEnumerable().ToArray();

        internal ObjectId CslId { get; set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            // Must run before the indexer can change anything, since the setter accepts only names
            // already in _items.
            CadUtil.GetAttributes(this.CslId, this._items);
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            if (_modifiedItems.Count <= 0)
            {
                return;
            }
            // Only changed keys are sent. A missing paper or frame falls back to scale 1.0, and
            // the set is cleared once the write returns.
            var dictionary = _items.Where(i => _modifiedItems.Contains(i.Key)).ToDictionary(i => i.Key, i => i.Value);
            CadUtil.UpdateAttributes(
                CslId,
                dictionary,
                new OtherAttributeAlignmentUpdater(((IPaper)this.Parent)?.Frame?.Scale ?? 1.0, 0.8));
            _modifiedItems.Clear();
        }

        #endregion
    }
}
