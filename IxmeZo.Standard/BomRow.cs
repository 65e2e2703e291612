/*
 * Holds one bill-of-materials row as header-name/value strings and writes changed values back to
 * the drawing. Load fills the row from the xdata on the row's Xrecord, and the indexer records
 * which keys a caller has changed. Update then rewrites the whole row as xdata in one transaction
 * and pushes only the changed values into the attributes of the entity at EntityId, scaled by the
 * owning paper's frame. The indexer setter and Names need Parent to be a Bom, and Update also
 * needs that Bom's Parent to be a Paper with a Frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.Colors;
using Solvania.Gscad.DatabaseServices;
using IxmeZo.Common;

namespace IxmeZo.Standard
{
    [ClassInterface(ClassInterfaceType.None)]
    [DebuggerDisplay("ItemCount = {ItemCount}")]
    [ComVisible(true)]
    public class BomRow : IBomRow, IUpdateable, ILoadable, ITreeStyle
    {
        /// <summary>
        /// Values by header name. Keys come only from the constructor or Load, because the indexer
        /// setter reads the old value first and so cannot add a key.
        /// </summary>
        private readonly Dictionary<string, string> _items = new Dictionary<string, string>();
        /// <summary>
        /// Keys changed since the last completed Update. Only these go to the entity attributes,
        /// and the set is cleared only after that write returns.
        /// </summary>
        private readonly HashSet<string> _modifiedItems = new HashSet<string>();

        #region ctor

        internal BomRow() { }

        /// <summary>
        /// Duplicate header names make Add throw ArgumentException. The serial-number column is
        /// then filled with serialNumber, and every other column starts empty.
        /// </summary>
        internal BomRow(IEnumerable<string> headerNames, string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException(nameof(serialNumber), @"Null or empty serial number is invalid");
            }
            SerialNumber = serialNumber;

            foreach (string header in headerNames)
            {
                _items.Add(header, string.Empty);
            }
            if (!_items.ContainsKey(Bom.SerialNumberKey))
            {
                throw new InvalidOperationException(
                    "Header names must contains \"序号\"");
            }
            _items[Bom.SerialNumberKey] = this.SerialNumber;
        }

        #endregion

        #region IBomRow Members

        /// <summary>
        /// Setting the first header column or the serial-number column throws ArgumentException. An
        /// unknown key throws KeyNotFoundException from the lookup. Writing the value already held
        /// changes nothing and does not mark the key.
        /// </summary>
        public string this[string key] {
            get => _items[key];
            set
            {
                var names = ((Bom)this.Parent).HeaderNames;
                if ((names.Count > 0 && key == names[0]) || key == Bom.SerialNumberKey)
                {
                    throw new ArgumentException(
                        "Could not modify readonly field, key such as \"序号\"");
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

        /// <summary>
        /// Comes from the parent Bom's headers, not from this row's own keys.
        /// </summary>
        public string[] Names => ((Bom) this.Parent).HeaderNames.ToArray();

        internal ObjectId RowId { get; set; }

        internal ObjectId EntityId { get; set; }

        public string SerialNumber { get; internal set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            if (!RowId.IsValid)
            {
                return;
            }
            var record = RowId.OpenForRead<Xrecord>();
            if (record == null)
            {
                return;
            }
            var resBuf = record.GetXDataForApplication("HC_BOMRECORDER").AsArray();
            // Element 0 is not read. Entries are read in groups of four starting at element 1:
            // int16, name string, int16, value string. With 9 elements, i runs 1..2 and reads
            // elements 1-4, then 5-8.
            for (int i = 1; i <= resBuf.Length / 4; i++)
            {
                if (resBuf[i * 4 - 3].TypeCode != (int)DxfCode.ExtendedDataInteger16
                    || resBuf[i * 4 - 2].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                    || resBuf[i * 4 - 1].TypeCode != (int)DxfCode.ExtendedDataInteger16
                    || resBuf[i * 4].TypeCode != (int)DxfCode.ExtendedDataAsciiString)
                {
                    throw new Exception("Invalid bom data type in result buffer");
                }

                // Only the first group's value is compared with SerialNumber, and a mismatch only
                // prints a warning; loading continues.
                if (i == 1 && resBuf[i * 4].Value.ToString() != this.SerialNumber)
                {
                    CadUtil.WriteMessage($"\nWarning, XRecord name: {this.SerialNumber}, " +
                                         $"but \"序号\" number in xData: {resBuf[i * 4].Value}");
                }
                // Load does not clear _items first, so a name already present makes Add throw
                // ArgumentException.
                _items.Add(resBuf[i * 4 - 2].Value.ToString(), resBuf[i * 4].Value.ToString());
            }
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            if (!RowId.IsValid)
            {
                return;
            }
            if (_modifiedItems.Count <= 0)
            {
                return;
            }
            // If the Bom, the paper or the frame is missing, Update prints an error and leaves
            // _modifiedItems intact.
            var paper = (Paper)((Bom)this.Parent)?.Parent;
            var frame = paper?.Frame;
            if (paper == null || frame == null)
            {
                CadUtil.WriteMessage("\nFatal error, has bom row but no bom, paper, or frame");
                return;
            }

            // The xdata is built from every column, not just the changed ones, so each record
            // written receives the complete row.
            var newXData = ((Bom)this.Parent).HeaderNames.MakeXDataForBomRow(this._items);
            using (var trans = RowId.Database.TransactionManager.StartTransaction())
            {
                this.UpdatePaperGroupExtensionDictionary(trans, newXData);
                // The HC_BOM_DIC record is rewritten only for the main paper, and both writes are
                // committed together.
                if (paper.IsMainPaper) this.UpdateHcBomDic(trans, newXData);
                trans.Commit();
            }

            // Only keys changed since the last Update are sent to the entity attributes.
            var dictionary = _items.Where(i => _modifiedItems.Contains(i.Key)).ToDictionary(i => i.Key, i => i.Value);
            // Update attributes
            CadUtil.UpdateAttributes(
                EntityId,
                dictionary,
                new BomRowAlignmentUpdater(frame.Scale, 0.667));
            _modifiedItems.Clear();
        }

        /// <summary>
        /// Replaces the xdata of the row's own Xrecord. When the record does not open, this write
        /// is skipped without error.
        /// </summary>
        private void UpdatePaperGroupExtensionDictionary(Transaction trans, ResultBuffer newXData)
        {
            var record = RowId.OpenForWrite<Xrecord>(trans);
            if (record == null)
            {
                return;
            }
            record.XData = newXData;
        }

        /// <summary>
        /// Looks up the HC_BOM_DIC entry named by SerialNumber; when no record opens, this write is
        /// skipped.
        /// </summary>
        private void UpdateHcBomDic(Transaction trans, ResultBuffer newXData)
        {
            // Write Hc bom dictionary
            var bomRecord = 
                CadUtil.GetRecordIdFromNamedDictionary("HC_BOM_DIC", this.SerialNumber, RowId.Database).OpenForWrite<Xrecord>(trans);
            if (bomRecord == null)
            {
                return;
            }
            bomRecord.XData = newXData;
        }

        #endregion
    }
}
