/*
 * Holds one attribute name and value read from the object at DhlId and writes it back when the
 * value has changed. Key is the first loaded name, so Value works only after Load has put an entry
 * in _items.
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
    [DebuggerDisplay("Key = {Key}, Value = {Value}")]
    [ComVisible(true)]
    public class Dhl : IDhl, ILoadable, IUpdateable, ITreeStyle
    {
        /// <summary>
        /// Capacity 1: one name/value pair is expected, and Key takes the first.
        /// </summary>
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>(1);

        #region ctor

        internal Dhl() { }

        #endregion

        #region IDhl Members

        public string Key => _items.Keys.FirstOrDefault();

        public string Value {
            get => _items[this.Key];
            set
            {
                // With an empty dictionary Key is null, and the lookup throws before any change is
                // made.
                if (!_items.ContainsKey(this.Key))
                {
                    throw new KeyNotFoundException("Key: " + this.Key + " not found in Dhl");
                }
                // Assigning the current value leaves IsModified false, so Update writes nothing.
                if (_items[this.Key] == value)
                {
                    return;
                }
                _items[this.Key] = value;
                this.IsModified = true;
            }
        }

        internal ObjectId DhlId { get; set; }

        private bool IsModified { get; set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            CadUtil.GetAttributes(this.DhlId, this._items);
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            if (!this.IsModified)
            {
                return;
            }

            // The whole dictionary is written. Scale falls back to 1.0 when no paper or frame is
            // reachable, and the flag is reset only after the write returns.
            CadUtil.UpdateAttributes(
                this.DhlId,
                _items,
                new OtherAttributeAlignmentUpdater(((IPaper)this.Parent)?.Frame?.Scale ?? 1.0, 0.8));
            this.IsModified = false;
        }

        #endregion
    }
}
