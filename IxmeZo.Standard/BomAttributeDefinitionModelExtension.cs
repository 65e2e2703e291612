/*
 * Builds a new AttributeReference from a stored BOM attribute definition, placed by a block
 * transform, for use on a body block reference. The definition is opened in a transaction on its
 * own database. Fit-aligned text becomes centered text at the midpoint of its two points, and the
 * width factor comes from the text style. The default width and height are then written as
 * HC_BOMRECORDER xdata, which BomRowAlignmentUpdater reads back.
 */
namespace IxmeZo.Standard
{
    using Solvania.Gscad.DatabaseServices;
    using Solvania.Gscad.Geometry;

    internal static class BomAttributeDefinitionModelExtension
    {
        public static AttributeReference ToAttributeReference(
            this BomAttributeDefinitionModel model, Matrix3d matrix)
        {
            var attributeReference = new AttributeReference();
            using (var transaction = model.AttributeDefinitionId.Database.TransactionManager.StartTransaction())
            {
                attributeReference.SetAttributeFromBlock(
                    model.AttributeDefinitionId.OpenForRead<AttributeDefinition>(transaction),
                    matrix);

                var textStyleRecord = attributeReference.TextStyleId.OpenForRead<TextStyleTableRecord>(transaction);
                // The midpoint is taken before the mode changes; Position (0,0,0) and
                // AlignmentPoint (20,4,0) give (10,2,0).
                var alignmentPoint = new Point3d(
                    (attributeReference.Position.X + attributeReference.AlignmentPoint.X) / 2,
                    (attributeReference.Position.Y + attributeReference.AlignmentPoint.Y) / 2,
                    (attributeReference.Position.Z + attributeReference.AlignmentPoint.Z) / 2);
                attributeReference.WidthFactor = textStyleRecord.XScale;
                if (attributeReference.HorizontalMode == TextHorizontalMode.TextFit)
                {
                    attributeReference.HorizontalMode = TextHorizontalMode.TextCenter;
                    attributeReference.AlignmentPoint = alignmentPoint;
                }
            }

            // DEFWIDTH is scaled by the transform, so width 30 under scale 2 is stored as 60,
            // while DEFTEXTHEIGHT keeps the unscaled height.
            attributeReference.XData = new ResultBuffer(
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, "HC_BOMRECORDER"),
                new TypedValue((int)DxfCode.ExtendedDataAsciiString, "DEFWIDTH"),
                new TypedValue((int)DxfCode.ExtendedDataReal, model.DefaultWidth * matrix.GetScale()),
                new TypedValue((int)DxfCode.ExtendedDataAsciiString, "DEFTEXTHEIGHT"),
                new TypedValue((int)DxfCode.ExtendedDataReal, model.DefaultHeight));
            return attributeReference;
        }
    }
}
