/*
 * Lays out the body block references of a BOM's rows as columns on a paper, with header block
 * references above the columns. The constructor captures the title's two corners, the paper
 * extents and the frame scale. Rearrange then measures row and header heights once and caches them
 * in fields. It takes the rows that have an entity in natural serial-number order and splits their
 * count into per-column counts by ArrangementType. Finally it reuses, creates or erases header
 * references and moves every body reference, all in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace IxmeZo.Standard
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class BomEntityArrangement : IBomEntityArrangement
    {
        /// <summary>
        /// The same list instance the owning Bom fills and empties, so rows added or removed there
        /// are picked up by the next Rearrange.
        /// </summary>
        private readonly IList<IBomRow> _bomRows;

        /// <summary>
        /// The first column is anchored at the title's right-top corner and later columns at its
        /// left-bottom corner; the X distance between the two is the column pitch.
        /// </summary>
        private readonly Point3d _firstInsertPoint;
        private readonly Point3d _secondInsertPoint;
        /// <summary>
        /// Only MaxPoint.Y is read, as the top limit for how many rows fit in a column under the
        /// Default arrangement.
        /// </summary>
        private readonly Extents3d _paperExtents;

        /// <summary>
        /// Both heights are measured lazily and kept once they are nonzero.
        /// </summary>
        private double _bodyHeight;
        private double _headerHeight;
        private readonly double _scale;

        private readonly BomBlockDefinitionModel _bomBlockDefinitionModel;

        internal BomEntityArrangement(Paper paper, IList<IBomRow> bomRows, BomBlockDefinitionModel model)
        {
            if (!(paper.Title is Title title))
            {
                // Thrown from construction, so a paper whose title is not a Title cannot get an
                // arrangement at all.
                throw new Exception("No title, no bom entity");
            }

            _paperExtents = new Extents3d(new Point3d(paper.LeftBottomPoint), new Point3d(paper.RightTopPoint));
            _firstInsertPoint = title.RightTopPoint;
            _secondInsertPoint = title.LeftBottomPoint;
            _scale = paper.Frame.Scale;
            _bomRows = bomRows;
            _bomBlockDefinitionModel = model;
        }


        #region Implementation of IBomEntityArrangement

        /// <summary>
        /// Gets/Sets the <see cref="ArrangementType"/>.
        /// </summary>
        public ArrangementType ArrangementType { get; set; }

        /// <summary>
        /// Gets/Sets the fixed bom row count parameters.
        /// </summary>
        public int FixedCount { get; set; } = 1;

        /// <summary>
        /// Gets/Sets whether the table has subtitle, default value is true.
        /// </summary>
        /// <remarks>
        /// Value true means the table has subtitle;
        /// Value false means the table has no subtitle;
        /// </remarks>
        public bool HasSecondaryHeader { get; set; } = true;

        /// <summary>
        /// Rearranges the bom row in page according to the specified arrangement type and fixed bom row count.
        /// </summary>
        /// <remarks>
        ///  重排BOM表行
        /// </remarks>
        public void Rearrange()
        {
            if (!_bomBlockDefinitionModel.IsValid)
            {
                return;
            }

            // Heights must be measured before GetTable, because the Default case divides by
            // _bodyHeight.
            var entityIds = PrepareValidEntityIds();
            CalculateBodyAndHeaderHeight();

            var table = GetTable(entityIds.Count);
            // One header per column when secondary headers are on; otherwise only the first column
            // gets one. For example, 3 columns without secondary headers give 1 header, and 0
            // columns give 0, so every existing header is erased.
            var headerCount = table.Count <= 1 ? table.Count : (HasSecondaryHeader ? table.Count : 1);
            using (var trans = _bomBlockDefinitionModel.HeaderBlockDefinitionId.Database.TransactionManager.StartTransaction())
            {
                var headerBlockRefs = PrepareHeaderBlockReferences(headerCount, trans);
                // entityIndex runs across all columns, so the ids are consumed in serial order and
                // the column counts sum to entityIds.Count.
                for (int bodyIndex = 0, entityIndex = 0; bodyIndex < table.Count; bodyIndex++)
                {
                    Point3d originPoint;
                    if (bodyIndex == 0)
                    {
                        headerBlockRefs[bodyIndex].Position = _firstInsertPoint;
                        // In the first column the header sits on the title's top edge and the
                        // first body row starts one header height above it.
                        originPoint = new Point3d(_firstInsertPoint.X, _firstInsertPoint.Y + _headerHeight, 0);
                    }
                    else
                    {
                        // Column n (n ≥ 1) sits at the title's left X minus (n−1) title widths.
                        // With a title from X=100 to X=280, column 1 is at X=100 and column 2 at
                        // X=−80.
                        originPoint = new Point3d(
                            _secondInsertPoint.X - (_firstInsertPoint.X - _secondInsertPoint.X) * (bodyIndex - 1),
                            _secondInsertPoint.Y,
                            0);
                        // Without a secondary header, the body rows of this column start directly
                        // at the title's bottom Y.
                        if (HasSecondaryHeader)
                        {
                            headerBlockRefs[bodyIndex].Position = originPoint;
                            originPoint = new Point3d(originPoint.X, originPoint.Y + _headerHeight, 0);
                        }
                    }

                    for (var i = 0; i < table[bodyIndex]; i++)
                    {
                        var blockReference = entityIds[entityIndex++].OpenForWrite<BlockReference>(trans);
                        // Translates the reference so its insertion point lands on originPoint;
                        // the next row is then stacked one body height higher.
                        blockReference.TransformBy(Matrix3d.Displacement(originPoint - blockReference.Position));
                        originPoint = new Point3d(
                            originPoint.X,
                            originPoint.Y + _bodyHeight,
                            0);
                    }
                }

                trans.Commit();
            }
        }

        private List<int> GetTable(int count)
        {
            var result = new List<int>();
            // No rows means no columns, which Rearrange treats as zero headers.
            if (count <= 0)
            {
                return result;
            }
            switch (ArrangementType)
            {
                case ArrangementType.EqualRows:
                {
                    // The entities are split into at most FixedCount columns, and every column but
                    // the last holds the ceiling share. With 10 rows and 3 columns this gives 4, 4, 2;
                    // with 4 rows and 3 columns, 2, 2.
                    var columns = Math.Min(count, FixedCount);
                    var rows = (int)Math.Ceiling(count / (double)columns);
                    columns = (int)Math.Ceiling(count / (double)rows);
                    for (var i = 0; i < columns; i++)
                    {
                        result.Add(i < columns - 1 ? rows : count - (rows * i));
                    }
                    break;
                }
                case ArrangementType.FixedRows:
                {
                    // Every column holds FixedCount rows and the last holds the remainder. With 10
                    // rows and FixedCount 4 this gives 4, 4, 2.
                    var rows = Math.Min(count, FixedCount);
                    var columns = (int)Math.Ceiling(count / (double)rows);
                    for (var i = 0; i < columns; i++)
                    {
                        result.Add(i < columns - 1 ? rows : count - (rows * i));
                    }
                    break;
                }
                case ArrangementType.Default:
                default:
                {
                    // Rows that fit between the first header's top and the paper top, truncated.
                    // With paper top 297, title top 60, header 10 and body 7, this is
                    // (297−60−10)/7 = 32.4 → 32.
                    var firstColCount = (int)((_paperExtents.MaxPoint.Y - _firstInsertPoint.Y - _headerHeight) / _bodyHeight);
                    var secCount = count - firstColCount;
                    // If everything fits, a single column holds all rows.
                    result.Add(secCount > 0 ? firstColCount : count);

                    if (secCount > 0)
                    {
                        // Later columns start at the title bottom and reserve header space only
                        // when secondary headers are shown; the remaining rows are split evenly
                        // across as many of these as needed.
                        var secColCount = (int)((_paperExtents.MaxPoint.Y - _secondInsertPoint.Y - (HasSecondaryHeader ? _headerHeight : 0)) / _bodyHeight);
                        var cols = (int)Math.Ceiling(secCount / (double)secColCount);
                        for (var i = 0; i < cols; i++)
                        {
                            result.Add(i < cols - 1 ? secColCount : secCount - (secColCount * i));
                        }
                    }
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Validate header block references and insert new block reference if needed
        /// </summary>
        /// <remarks>
        /// 创建新的表头块
        /// </remarks>
        private List<BlockReference> PrepareHeaderBlockReferences(int headerCount, Transaction transaction)
        {
            var headerBlocks = _bomBlockDefinitionModel.HeaderBlockDefinitionId.OpenForRead<BlockTableRecord>(transaction)
                .GetBlockReferenceIds(true, false);
            var headerBlockRefs = new List<BlockReference>(headerCount);
            // The first headerCount existing references are kept in the order returned, and any
            // beyond that are erased.
            for (var i = 0; i < headerBlocks.Count; i++)
            {
                var hr = headerBlocks[i].OpenForWrite<BlockReference>(transaction);
                if (i < headerCount)
                {
                    headerBlockRefs.Add(hr);
                }
                else
                {
                    hr.Erase(true);
                }
            }

            for (var i = headerBlockRefs.Count; i < headerCount; i++)
            {
                // Created at the first insert point and scaled by the frame scale; Rearrange moves
                // it to its column afterwards.
                var newHead = _bomBlockDefinitionModel.ToHeaderBlockReference(_firstInsertPoint, _scale);
                _bomBlockDefinitionModel.HeaderBlockDefinitionId.Database.BlockTableId.OpenForRead<BlockTable>(transaction)
                    [BlockTableRecord.ModelSpace].OpenForWrite<BlockTableRecord>(transaction).AppendEntity(newHead);
                var xdata = newHead.XData;
                // The reference's own handle is added to its XData after AppendEntity has put it
                // into the database.
                xdata.Add(new TypedValue((int)DxfCode.ExtendedDataHandle, newHead.Handle));
                newHead.XData = xdata;
                headerBlockRefs.Add(newHead);
                transaction.AddNewlyCreatedDBObject(newHead, true);
            }

            return headerBlockRefs;
        }

        private void CalculateBodyAndHeaderHeight()
        {
            // A height at or below the threshold counts as not yet measured, so both are measured
            // again.
            if (_bodyHeight > 0.000001 && _headerHeight > 0.000001)
            {
                return;
            }

            using (var trans = _bomBlockDefinitionModel.HeaderBlockDefinitionId.Database.TransactionManager.StartTransaction())
            {
                // The first row with a valid entity serves as the sample for row height. If there
                // is none, the heights stay zero and a later call tries again.
                if (!(_bomRows.FirstOrDefault(r => ((BomRow) r).EntityId.IsValid) is BomRow bodyBlockReferenceModel))
                {
                    return;
                }

                var bodyBlockRef = bodyBlockReferenceModel.EntityId.OpenForRead<BlockReference>(trans);
                if (bodyBlockRef is null)
                {
                    // A valid id that opens as null means the row's block reference no longer
                    // exists in the drawing.
                    throw new Exception(
                        $"Bom row entity [{bodyBlockReferenceModel.SerialNumber}] may be deleted manually");
                }

                //行高
                _bodyHeight = bodyBlockRef.GeometricExtents.MaxPoint.Y - bodyBlockRef.GeometricExtents.MinPoint.Y;
                var headerBlocks = _bomBlockDefinitionModel.HeaderBlockDefinitionId.OpenForRead<BlockTableRecord>(trans)
                    .GetBlockReferenceIds(true, false);
                // With no header reference in the drawing, a temporary scaled reference is
                // measured instead; it is never added to the database and is disposed below.
                var headerBlockRef = headerBlocks.Count > 0
                    ? headerBlocks[0].OpenForRead<BlockReference>(trans)
                    : new BlockReference(Point3d.Origin, _bomBlockDefinitionModel.HeaderBlockDefinitionId)
                    {
                        ScaleFactors = new Scale3d(_scale)
                    };
                _headerHeight = headerBlockRef.GeometricExtents.MaxPoint.Y - headerBlockRef.GeometricExtents.MinPoint.Y;
                if (headerBlocks.Count <= 0)
                {
                    headerBlockRef.Dispose();
                }
            }
        }

        /// <summary>
        /// Collect the valid bom row entity id from Bom object.
        /// </summary>
        /// <returns></returns>
        private IList<ObjectId> PrepareValidEntityIds()
        {
            // Rows without an entity are left out. The natural comparison puts "2" before "10",
            // and this order decides which column and height each row gets.
            return _bomRows.Where(r => ((BomRow) r).EntityId.IsValid)
                .OrderBy(r => r.SerialNumber, new NaturalCompare()).Select(r => ((BomRow) r).EntityId).ToList();
        }

        #endregion
    }
}
