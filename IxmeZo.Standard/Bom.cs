using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using IxmeZo;
using IxmeZo.Common;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.Runtime;
using NaturalCompare = IxmeZo.Standard.NaturalCompare;

namespace IxmeZo.Standard
{
	[DebuggerDisplay("RowCount = {RowCount}")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComVisible(true)]
	public class Bom : IBom, IEnumerable<IBomRow>, ILoadable, IUpdateable, ITreeStyle
	{
		/// <summary>
		/// 序号字段
		/// </summary>
		internal const string SerialNumberKey = "序号";

		private  BomBlockDefinitionModel _blockDefinition;
		private readonly IList<IBomRow> _bomRows = new List<IBomRow>();
		private readonly List<string> _headerNames = new List<string>();

		internal Bom()
		{
		}

		/// <summary>
		/// Gets the bom row with the specified index in the <see cref="Bom"/> collection.
		/// </summary>
		/// <param name="index">The index of the bom row to get.</param>
		/// <returns></returns>
		public IBomRow this[int index] => _bomRows.ElementAtOrDefault(index);

		/// <summary>
		/// Gets the bom row with the specified serial number in the <see cref="Bom"/> collection.
		/// </summary>
		/// <param name="serialNumber">The serial number string of the bom row to get.</param>
		/// <returns>If found, An <see cref="IBomRow"/> object; otherwise, <paramref name="serialNumber"/> null value.</returns>
		public IBomRow this[string serialNumber] => _bomRows.SingleOrDefault(row => row.SerialNumber == serialNumber);

		/// <summary>
		/// Gets all serial numbers in the <see cref="Bom"/> collection.
		/// </summary>
		public string[] SerialNumbers => (from row in _bomRows select row.SerialNumber)
			.OrderBy(n => n, new NaturalCompare())
			.ToArray();

		/// <summary>
		/// Adds a bom row with the specified serial number.
		/// </summary>
		/// <param name="newNumber">The serial number string of the bom row to add.</param>
		public void Add(string newNumber)
		{
			// A serial number that is already present is ignored, so each serial number maps to at
			// most one row, one Xrecord and one block reference.
			if (_bomRows.Any(row => string.Equals(row.SerialNumber, newNumber)))
			{
				return;
			}

			// Rows can only be stored and drawn for a Paper parent; any other parent makes Add a
			// no-op.
			if (!(Parent is Paper paper))
			{
				return;
			}

			using (var trans = paper.PaperGroupId.Database.TransactionManager.StartTransaction())
			{
				// The row dictionary is the paper group's extension dictionary, created lazily on
				// the first Add.
				if (!BomId.IsValid)
				{
					BomId = CreatePaperGroupExtensionDictionary(trans, paper.PaperGroupId);
				}

				// The same XData is written to the row Xrecord and, for the main paper, to the
				// named dictionary copy, so both hold identical header values.
				var rowXData = CadUtil.MakeXDataForBomRow(HeaderNames, new Dictionary<string, string>
				{
					{ SerialNumberKey, newNumber }
				});
				var bomDictionary = BomId.OpenForWrite<DBDictionary>(trans);
				var row = new Xrecord {XData = rowXData};
				// The Xrecord is keyed by serial number, which is how Load and Remove find it
				// again.
				bomDictionary.SetAt(newNumber, row);
				trans.AddNewlyCreatedDBObject(row, true);

				// 绘制BOM行
				var blockTbl = BomId.Database.BlockTableId.OpenForRead<BlockTable>(trans);
				// New rows are drawn at the title's top-right corner; Rearrange moves them into
				// their final columns later.
				var entityRef = _blockDefinition.ToBodyBlockReference(newNumber, ((Title) paper.Title).RightTopPoint, paper.Frame.Scale, out var addingAttributeRefs);
				var entityId = blockTbl[BlockTableRecord.ModelSpace].OpenForWrite<BlockTableRecord>(trans).AppendEntity(entityRef);
				trans.AddNewlyCreatedDBObject(entityRef, true);
				foreach (var attrRef in addingAttributeRefs)
				{
					entityRef.AttributeCollection.AppendAttribute(attrRef);
					trans.AddNewlyCreatedDBObject(attrRef, true);
				}

				// 在主图纸BOM属性中添加一记录以便主图纸与BOM组的联动
				if (paper.IsMainPaper)
				{
					// The main paper keeps a second copy of each row in the named objects
					// dictionary so the main drawing stays linked to the BOM group.
					var namedObjectsDictionary = paper.PaperGroupId.Database.NamedObjectsDictionaryId.OpenForWrite<DBDictionary>(trans);
					if (!namedObjectsDictionary.Contains("HC_BOM_DIC"))
					{
						var newHcBomDictionary = new DBDictionary();
						namedObjectsDictionary.SetAt("HC_BOM_DIC", newHcBomDictionary);
						trans.AddNewlyCreatedDBObject(newHcBomDictionary, true);
					}

					var hcBomDictionary = CadUtil.GetNamedDictionaryId("HC_BOM_DIC", BomId.Database).OpenForWrite<DBDictionary>(trans);
					var bomRecord = new Xrecord {XData = rowXData};
					hcBomDictionary.SetAt(newNumber, bomRecord);
					trans.AddNewlyCreatedDBObject(bomRecord, true);
				}

				trans.Commit();

				// Header names are loaded only after the commit and only if empty, so the new row
				// is built from the same list used for its XData above.
				if (HeaderNames.Count <= 0)
				{
					LoadHeaderNames();
				}

				_bomRows.Add(new BomRow(HeaderNames, newNumber)
				{
					Application = Application,
					Parent = this,
					RowId = bomDictionary.GetAt(newNumber),
					EntityId = entityId,
				});
			}
		}

		/// <summary>
		/// Removes the specified bom row from the <see cref="Bom"/> collection.
		/// </summary>
		/// <param name="serialNumber">The serial number string of the bom row to remove.</param>
		public void Remove(string serialNumber)
		{
			// Nothing is erased when the serial number is unknown or the row dictionary was never
			// created.
			if (!(_bomRows.FirstOrDefault(row => string.Equals(row.SerialNumber, serialNumber)) is BomRow row) ||
				!BomId.IsValid)
			{
				return;
			}

			using (var trans = BomId.Database.TransactionManager.StartTransaction())
			{
				// The null-conditional lets removal continue when the block reference or Xrecord
				// was already deleted by hand.
				row.EntityId.OpenForWrite<DBObject>(trans)?.Erase();
				row.RowId.OpenForWrite<DBObject>(trans)?.Erase();
				if (Parent is Paper paper && paper.IsMainPaper)
				{
					CadUtil.GetRecordIdFromNamedDictionary("HC_BOM_DIC", row.SerialNumber, BomId.Database)
						.OpenForWrite<DBObject>(trans)?.Erase();
				}

				trans.Commit();

				// The detached row is cleared so that a caller still holding it cannot reach this
				// Bom or the drawing through it.
				row.SerialNumber = null;
				row.Parent = row.Application = null;
				_bomRows.Remove(row);
			}
		}

		public IBomEntityArrangement Arrangement { get; private set; }

		/// <summary>
		/// Gets a number indicating the number of items in the collection.
		/// </summary>
		public int RowCount => _bomRows.Count;

		internal ObjectId BomId { get; set; }

		/// <summary>
		/// Gets the parent application of this object.
		/// </summary>
		public IApplication Application { get; set; }

		/// <summary>
		/// Gets this object's parent object.
		/// </summary>
		public object Parent { get; set; }
		
		internal IList<string> HeaderNames => _headerNames;

		void ILoadable.Load()
		{
			// Rows are rebuilt from the drawing on every load; a non-Paper parent leaves the
			// collection empty.
			_bomRows.Clear();
			if (!(Parent is Paper paper))
			{
				return;
			}

			// The block definition is created only once and reused, but reloaded each time to pick
			// up drawing changes.
			_blockDefinition = _blockDefinition ?? new BomBlockDefinitionModel(paper.Frame.BomStyleName, paper.Index, paper.PaperGroupId.Database.BlockTableId);
			_blockDefinition.Load();

			LoadHeaderNames();

			Arrangement = new BomEntityArrangement(paper, _bomRows, _blockDefinition);
			var bomDictionary = BomId.OpenForRead<DBDictionary>();
			if (bomDictionary is null)
			{
				return;
			}

			var bomEntityCache = MakeBomEntityCache();
			// Rows are ordered by handle value, which follows the order in which their Xrecords
			// were created.
			foreach (var entry in bomDictionary.Cast<DBDictionaryEntry>().OrderBy(x => x.Value.Handle.Value))
			{
				var row = new BomRow
				{
					Application = Application,
					Parent = this,
					RowId = entry.Value,
					EntityId = bomEntityCache.TryGetValue(entry.Key, out var id) ? id : ObjectId.Null,
					SerialNumber = entry.Key
				};
				((ILoadable) row).Load();
				_bomRows.Add(row);
			}
		}

		void IUpdateable.Update()
		{
			if (!BomId.IsValid)
			{
				return;
			}

			foreach (BomRow row in _bomRows)
			{
				((IUpdateable) row).Update();
			}
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator{T}"/> object that can be used to iterate through the collection.</returns>
		public IEnumerator<IBomRow> GetEnumerator() => _bomRows.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();


		/// <summary>
		/// Maps each serial number to its body block reference, so rows can be matched to their
		/// drawn entities.
		/// </summary>
		private Dictionary<string, ObjectId> MakeBomEntityCache()
		{
			var entityIdCache = new Dictionary<string, ObjectId>();
			using (var trans = BomId.Database.TransactionManager.StartTransaction())
			{
				try
				{
					if (!_blockDefinition.BodyBlockDefinitionId.IsValid)
					{
						return entityIdCache;
					}

					foreach (var id in _blockDefinition.BodyBlockDefinitionId.OpenForRead<BlockTableRecord>(trans).GetBlockReferenceIds(true, false))
					{
						var br = id.OpenForRead<BlockReference>(trans);
						var owner = br.OwnerId.OpenForRead<BlockTableRecord>(trans);
						// Only references owned directly by a layout count; references nested
						// inside other blocks are skipped.
						if (owner is null || !owner.IsLayout)
						{
							continue;
						}

						// The serial number is the first ASCII string in the reference's XData; a
						// reference without one is skipped. A duplicate serial number throws an
						// ArgumentException, which is reported, and the cache stops growing at that
						// point.
						var serialNumber = br.GetXDataForApplication("HCCAD_INVENT")?.AsArray().Where(v => v.TypeCode == (int)DxfCode.ExtendedDataAsciiString).Select(v => v.Value.ToString()).FirstOrDefault();
						if (serialNumber is null)
						{
							continue;
						}
						entityIdCache.Add(serialNumber, id);
					}
				}
				catch (NullReferenceException)
				{
				}
				catch (ArgumentException e)
				{
					CadUtil.WriteMessage(e.Message);
				}
				catch
				{
				}
			}

			return entityIdCache;
		}

		private void LoadHeaderNames()
		{
			_headerNames.Clear();
			// 获得BlockDefinition的属性名列表
			_headerNames.AddRange(BomId.IsValid && _blockDefinition.BodyAttributeDefinitions.Count > 0
				? _blockDefinition.BodyAttributeDefinitions.Select(d => d.Tag)
				: LoadMxbTemplateHeaderNames());
			// The inserted column goes at index 1, right after the first header, and only when at
			// least one header exists.
			if (_headerNames.Count > 0 && !_headerNames.Contains("是否出图"))
			{
				_headerNames.Insert(1, "是否出图");
			}
			// These columns are always appended if absent, even when the header list is otherwise
			// empty.
			if (!_headerNames.Contains("单位"))
			{
				_headerNames.Add("单位");
			}
			if (!_headerNames.Contains("热处理"))
			{
				_headerNames.Add("热处理");
			}
			if (!_headerNames.Contains("表面处理"))
			{
				_headerNames.Add("表面处理");
			}
			if (!_headerNames.Contains("零件类型"))
			{
				_headerNames.Add("零件类型");
			}
			if (!_headerNames.Contains("显示状态"))
			{
				_headerNames.Add("显示状态");
			}
		}

		private List<string> LoadMxbTemplateHeaderNames()
		{
			// The template file name must equal the BOM style name, and it must be in the
			// install's mxb folder, or this throws.
			var files = Directory.GetFiles(Path.Combine(Application.InstallPath, "mxb"), $"{_blockDefinition.BomStyleName}.dwg");
			if (files.Length == 0)
			{
				throw new ApplicationException($"Can not find {_blockDefinition.BomStyleName}.dwg");
			}
			using (var tempDwg = new Solvania.Gscad.DatabaseServices.Database(false, true))
			{
				tempDwg.ReadDwgFile(files[0], FileOpenMode.OpenForReadAndReadShare, false, null);
				using (var trans = tempDwg.TransactionManager.StartTransaction())
				{
					var headerNames = new SortedDictionary<int, string>();
					foreach (ObjectId entId in (BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(tempDwg), OpenMode.ForRead))
					{
						if (!(trans.GetObject(entId, OpenMode.ForRead) is AttributeDefinition attrDef) ||
							string.IsNullOrEmpty(attrDef.Tag)) continue;
						var xdata = attrDef.GetXDataForApplication("HC_XDATA_ORDER")?.AsArray();
						// Only attribute definitions with order XData are taken: item 1 a 16-bit
						// integer and item 2 a numeric string giving the column position.
						if (xdata is null || xdata.Length < 3 || xdata[1].TypeCode != (int)DxfCode.ExtendedDataInteger16 ||
						    xdata[2].TypeCode != (int)DxfCode.ExtendedDataAsciiString) continue;
						// Two definitions with the same order number throw here; the sorted
						// dictionary yields headers in ascending order.
						headerNames.Add(int.Parse(xdata[2].Value.ToString()), attrDef.Tag);
					}

					return headerNames.Select(x => x.Value).ToList();
				}
			}
		}

		private static ObjectId CreatePaperGroupExtensionDictionary(Transaction trans, ObjectId paperGroupId)
		{
			var paperGroup = paperGroupId.OpenForRead<Group>(trans);
			// The group is opened for read and upgraded only when it has no extension dictionary
			// yet.
			if (paperGroup.ExtensionDictionary.IsNull)
			{
				paperGroup.UpgradeOpen();
				paperGroup.CreateExtensionDictionary();
				paperGroup.DowngradeOpen();
			}

			return paperGroup.ExtensionDictionary;
		}
	}
}
