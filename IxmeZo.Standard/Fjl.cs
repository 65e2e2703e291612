/*
 * Keeps the attribute values of the object at FjlId by name, lets callers replace values of names
 * that Load read, and writes only the changed names back, aligned using the owning paper's frame
 * scale.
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
    public class Fjl : IFjl, ILoadable, IUpdateable, ITreeStyle
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();
        /// <summary>
        /// Names changed since the last Update.
        /// </summary>
        private readonly HashSet<string> _modifiedItems = new HashSet<string>();

        #region ctor

        internal Fjl()
        {
        }

        #endregion

        #region IFjl Members

        public string this[string key] {
            get => _items[key];
            set
            {
                // Names not read by Load throw KeyNotFoundException, and setting an unchanged
                // value is ignored and not marked.
                if (!_items.ContainsKey(key))
                {
                    throw new KeyNotFoundException("Key: " + key + " not found in Fjl");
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

        internal ObjectId FjlId { get; set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            // Must run before any value can be set, since the setter accepts only names already in
            // _items.
            CadUtil.GetAttributes(FjlId, _items);
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            if (_modifiedItems.Count <= 0)
            {
                return;
            }
            // Copies just the changed entries. Scale falls back to 1.0 without a paper or frame,
            // and the change set is cleared after the write.
            var dictionary = _items.Where(i => _modifiedItems.Contains(i.Key)).ToDictionary(i => i.Key, i => i.Value);
            CadUtil.UpdateAttributes(
                this.FjlId,
                dictionary,
                new OtherAttributeAlignmentUpdater(((IPaper)this.Parent)?.Frame?.Scale ?? 1.0, 0.8));
            _modifiedItems.Clear();
        }
        #endregion
    }
}
