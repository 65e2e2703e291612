/*
 * Places an attribute reference whose definition is fit-aligned on the text baseline. The
 * definition's two points are scaled by the paper scale and shifted by the block reference
 * position. Definitions with any other alignment are skipped with a message. If the text at the
 * default width factor is at least as wide as the span, it stays fit between the points; otherwise
 * it is aligned left, right or center as the HC_XDATA_ALIGN xdata says, with center as the
 * default. Callers set Definition, Reference and BlockReferencePosition before Update, and the
 * reference must be open for write or nothing changes.
 */
namespace IxmeZo.Standard
{
    using Solvania.Gscad.Geometry;
    using Solvania.Gscad.DatabaseServices;
    using IxmeZo.Common;
    using System;
    using Solvania.Gscad.GraphicsInterface;

    /// <summary>
    /// Adjust pre-aligned attribute by blockReference position and paper scale.
    /// </summary>
    internal class OtherAttributeAlignmentUpdater : IAttributeAlignmentUpdater
    {
        public OtherAttributeAlignmentUpdater(double paperScale, double defaultWidthFactor)
        {
            this.PaperScale = paperScale;
            this.DefaultWidthFactor = defaultWidthFactor;
        }

        public AttributeDefinition Definition { get; set; }

        public AttributeReference Reference { get; set; }

        public Point3d BlockReferencePosition { get; set; }

        private double DefaultWidthFactor { get; }

        private double PaperScale { get; }

        public void Update()
        {
            var attributeDefinitionTuple = GetAttributeDefinitionTuple(this.Definition);
            if (attributeDefinitionTuple == null)
            {
                CadUtil.WriteMessage("\n非拟合对正属性不修改对齐方式，Tag：" + this.Definition?.Tag);
                return;
            }

            // Points are scaled about the origin and then offset: definition Position (2,1,0),
            // paper scale 10 and block position (100,50,0) give (120,60,0).
            var point10 = attributeDefinitionTuple.Value.position * this.PaperScale;
            var point11 = attributeDefinitionTuple.Value.alignmentPoint * this.PaperScale;
            point10 = this.BlockReferencePosition + point10.GetAsVector();
            point11 = this.BlockReferencePosition + point11.GetAsVector();
            SetAlignmentForAttribute(this.Reference, point10, point11, this.DefaultWidthFactor, attributeDefinitionTuple.Value.alignment);
        }

        private static (Point3d position, Point3d alignmentPoint, string alignment)? GetAttributeDefinitionTuple(AttributeDefinition definition)
        {
            if (definition == null || definition.HorizontalMode != TextHorizontalMode.TextFit || definition.VerticalMode != TextVerticalMode.TextBase)
            {
                return null;
            }

            var defaultAlignment = "CENTER";
            var values = definition.GetXDataForApplication("HC_XDATA_ALIGN")?.AsArray();
            // The expected layout is application name, a 16-bit integer, then the alignment word;
            // xdata that is shorter or typed differently keeps CENTER.
            if (values?.Length >= 3 && values[1].TypeCode == (int)DxfCode.ExtendedDataInteger16
                && values[2].TypeCode == (int)DxfCode.ExtendedDataAsciiString)
            {
                defaultAlignment = values[2].Value.ToString();
            }

            return (definition.Position, definition.AlignmentPoint, defaultAlignment);
        }

        private static void SetAlignmentForAttribute(
            AttributeReference attributeReference,
            Point3d pt10,
            Point3d pt11,
            double defaultWidthFactor,
            string alignment)
        {
            if (attributeReference == null || !attributeReference.IsWriteEnabled)
            {
                return;
            }

            var distance = pt10.DistanceTo(pt11);
            // The modes and the width factor are reset before measuring, so the extent reflects
            // the text's natural width and not an earlier fit.
            attributeReference.VerticalMode = TextVerticalMode.TextBase;
            attributeReference.HorizontalMode = TextHorizontalMode.TextCenter;
            attributeReference.WidthFactor = defaultWidthFactor;

            // With a span of 40, text 45 wide stays fit between the points, while text 30 wide
            // goes on to the alignment switch; missing bounds count as width 0.
            if ((attributeReference.Bounds.HasValue ? attributeReference.GeometricExtents.MaxPoint.X - attributeReference.GeometricExtents.MinPoint.X : 0) >= distance)
            {
                attributeReference.HorizontalMode = TextHorizontalMode.TextFit;
                attributeReference.Position = pt10;
                attributeReference.AlignmentPoint = pt11;
                return;
            }

            TextHorizontalMode hMode;
            Point3d locationPoint;
            switch (alignment)
            {
                case "LEFT":
                    hMode = TextHorizontalMode.TextLeft;
                    locationPoint = pt10;
                    break;
                case "RIGHT":
                    hMode = TextHorizontalMode.TextRight;
                    locationPoint = pt11;
                    break;
                default:
                    hMode = TextHorizontalMode.TextCenter;
                    locationPoint = new Point3d((pt10.X + pt11.X) / 2, (pt10.Y + pt11.Y) / 2, (pt10.Z + pt11.Z) / 2);
                    break;
            }

            attributeReference.HorizontalMode = hMode;
            // Position and AlignmentPoint get the same point, so the chosen mode anchors the text
            // there.
            attributeReference.Position = attributeReference.AlignmentPoint = locationPoint;
        }
    }
}
