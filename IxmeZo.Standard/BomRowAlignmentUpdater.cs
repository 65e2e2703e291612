/*
 * Resizes an existing BOM row attribute from the HC_BOMRECORDER xdata that ToAttributeReference
 * attached. Update skips multiline attributes and attributes without a positive DEFWIDTH. It sets
 * the height to DEFTEXTHEIGHT times the paper scale and resets the width factor to the default. It
 * then narrows the width factor only when the text is wider than DEFWIDTH. Definition and
 * BlockReferencePosition are not read here.
 */
namespace IxmeZo.Standard
{
    using Solvania.Gscad.Geometry;
    using Solvania.Gscad.DatabaseServices;
    using System;
    using IxmeZo.Common;

    internal class BomRowAlignmentUpdater : IAttributeAlignmentUpdater
    {
        public BomRowAlignmentUpdater(double paperScale, double defaultWidthFactor)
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
            if (this.Reference.IsMTextAttribute)
            {
                CadUtil.WriteMessage("\nNot support multiple line attribute, Tag: " + this.Reference?.Tag);
                return;
            }

            var (width, height) = this.GetAttributeReferenceTuple(this.Reference);
            if (width == null || width <= 0)
            {
                CadUtil.WriteMessage("\nNo valid DEFWIDTH in block reference of bom row, Tag: " + this.Reference?.Tag);
                return;
            }

            // A missing DEFTEXTHEIGHT makes the height 0.
            this.Reference.Height = height.GetValueOrDefault() * this.PaperScale;
            this.Reference.WidthFactor = this.DefaultWidthFactor;

            // Set fixed width
            var currentWidth = this.Reference.Bounds.HasValue
                ? this.Reference.GeometricExtents.MaxPoint.X - this.Reference.GeometricExtents.MinPoint.X
                : 0;
            // With DEFWIDTH 60 and a measured width of 80, the width factor is scaled by 0.75;
            // text at or below 60 keeps the default factor.
            if (currentWidth > width)
            {
                this.Reference.WidthFactor *= width.Value / currentWidth;
            }
        }

        private (double? width, double? height) GetAttributeReferenceTuple(AttributeReference reference)
        {
            if (reference is null)
            {
                return (null, null);
            }

            // Index 0 of the xdata holds the application name, so tag/value pairs sit at indexes
            // 1-2, 3-4 and so on.
            var values = reference.GetXDataForApplication("HC_BOMRECORDER")?.AsArray();

            double? width = null;
            double? height = null;
            // For 5 values the bound is 5 / 2 + 1 = 3, which visits pairs (1,2) and (3,4); with no
            // xdata the comparison against null is false and the loop does not run.
            for (int index = 1; index < values?.Length / 2 + 1; index++)
            {
                if (values[index * 2 - 1].TypeCode != (int)DxfCode.ExtendedDataAsciiString
                    && values[index * 2].TypeCode != (int)DxfCode.ExtendedDataReal)
                {
                    continue;
                }

                var tag = values[index * 2 - 1].Value.ToString();
                var value = values[index * 2].Value.ToString();
                if (tag == "DEFWIDTH" && double.TryParse(value, out var w))
                {
                    width = w;
                }
                else if (tag == "DEFTEXTHEIGHT" && double.TryParse(value, out var h))
                {
                    height = h;
                }
            }

            return (width, height);
        }
    }
}
