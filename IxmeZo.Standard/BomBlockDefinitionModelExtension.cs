/*
 * Creates the block reference for one BOM row and the one for the BOM header, importing the
 * templates through DeepLoad when the model has not resolved both definitions. Both references
 * carry HCCAD_INVENT xdata: code 1000 plus the serial number for a row, and 1 for the header. Each
 * takes its layer name from the LayerDefine entry coded THICK or FRAME, and gets null when no
 * entry matches. Row attribute references are returned through the out list, not attached, so the
 * caller must append them to the body reference.
 */
namespace IxmeZo.Standard
{
    using System.Collections.Generic;
    using System.Linq;
    using Solvania.Gscad.DatabaseServices;
    using Solvania.Gscad.Geometry;

    internal static class BomBlockDefinitionModelExtension
    {
        public static BlockReference ToBodyBlockReference(
            this BomBlockDefinitionModel model,
            string serialNumber,
            Point3d position,
            double scale,
            out IList<AttributeReference> attributeReferences)
        {
            attributeReferences = new List<AttributeReference>();

            if (!model.IsValid)
            {
                model.DeepLoad();
            }

            var bodyRef = new BlockReference(position, model.BodyBlockDefinitionId)
            {
                ScaleFactors = new Scale3d(scale),
                Layer = LayerDefine.Parameters.FirstOrDefault(p => p.Code == "THICK")?.Name,
                XData = new ResultBuffer(
                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, "HCCAD_INVENT"),
                    new TypedValue((int)DxfCode.ExtendedDataInteger16, 1000),
                    new TypedValue((int)DxfCode.ExtendedDataAsciiString, serialNumber))
            };

            foreach (var bomAttributeDefinition in model.BodyAttributeDefinitions)
            {
                // Each attribute is placed with the body reference's BlockTransform, so it follows
                // that reference's position and scale.
                var attributeReference = bomAttributeDefinition.ToAttributeReference(bodyRef.BlockTransform);
                if (attributeReference.Tag == Bom.SerialNumberKey)
                {
                    // Update serial numbers and resize attribute with fixed width.
                    attributeReference.TextString = serialNumber;

                    // The width of text under the defined scale.
                    var currentWidth = (attributeReference.GeometricExtents.MaxPoint.X - attributeReference.GeometricExtents.MinPoint.X) / scale;
                    // Extents are divided by scale so they compare with the unscaled DefaultWidth;
                    // a width of 45 against a default of 30 multiplies the width factor by 30/45,
                    // about 0.667, and narrower text is left as it is.
                    if (currentWidth > bomAttributeDefinition.DefaultWidth)
                    {
                        attributeReference.WidthFactor *= bomAttributeDefinition.DefaultWidth / currentWidth;
                    }
                }

                attributeReferences.Add(attributeReference);
            }

            return bodyRef;
        }

        public static BlockReference ToHeaderBlockReference(
            this BomBlockDefinitionModel model, Point3d position, double scale)
        {
            if (!model.IsValid)
            {
                model.DeepLoad();
            }

            var headerRef = new BlockReference(position, model.HeaderBlockDefinitionId)
            {
                ScaleFactors = new Scale3d(scale),
                Layer = LayerDefine.Parameters.FirstOrDefault(p => p.Code == "FRAME")?.Name,
                XData = new ResultBuffer(
                    new TypedValue((int)DxfCode.ExtendedDataRegAppName, "HCCAD_INVENT"),
                    new TypedValue((int)DxfCode.ExtendedDataInteger16, 1))
            };
            return headerRef;
        }
    }
}
