/*
 * Holds the title block's attribute values in _items, filled by Load from the TitleId entity,
 * which also records the block's corners. The indexer edits only keys already loaded and marks
 * changed ones in _modifiedItems; Update writes just those keys back and then clears the marks.
 * Load must therefore come before any set, and edits stay in memory until Update.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using IxmeZo.Common;

namespace IxmeZo.Standard
{
    /// <summary>
    /// Title block of a sheet, read from and written to the attributes of the TitleId entity. Its
    /// corners are where the BOM rows are stacked.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DebuggerDisplay("ItemCount = {ItemCount}")]
    [ComVisible(true)]
    public class Title : ITitle, ILoadable, IUpdateable, ITreeStyle
    {
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();
        /// <summary>
        /// Keys given a new value since the last Update; Update writes only these.
        /// </summary>
        private readonly HashSet<string> _modifiedItems = new HashSet<string>();

        #region ctor

        internal Title() { }

        #endregion

        #region ITitle Members

        /// <summary>
        /// Only names present after Load can be set; an unknown key throws.
        /// </summary>
        public string this[string key] {
            get => _items[key];
            set
            {
                if (!_items.ContainsKey(key))
                {
                    throw new KeyNotFoundException("Key: " + key + " not found in Title");
                }
                // Assigning the value a key already has leaves it unmarked, so Update skips it.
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

        internal ObjectId TitleId { get; set; }

        internal Point3d LeftBottomPoint { get; private set; }

        internal Point3d RightTopPoint { get; private set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            CadUtil.GetAttributes(this.TitleId, this._items);
            var extents = this.TitleId.OpenForRead<BlockReference>()?.GeometricExtents;
            // If TitleId opens to no block reference, both corners fall back to the origin.
            this.LeftBottomPoint = extents?.MinPoint ?? Point3d.Origin;
            this.RightTopPoint = extents?.MaxPoint ?? Point3d.Origin;
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            if (_modifiedItems.Count <= 0)
            {
                return;
            }
            var dictionary = _items.Where(i => _modifiedItems.Contains(i.Key)).ToDictionary(i => i.Key, i => i.Value);
            // The updater gets the frame's scale, or 1.0 when Parent or its frame is null; a
            // Parent that is not an IPaper makes the cast throw.
            CadUtil.UpdateAttributes(
                TitleId,
                dictionary,
                new OtherAttributeAlignmentUpdater(((IPaper)this.Parent)?.Frame?.Scale ?? 1.0, 0.8));
            // Reached only after the write returns, so a write that throws leaves the keys marked
            // for the next Update.
            _modifiedItems.Clear();
        }

        #endregion
    }
}
