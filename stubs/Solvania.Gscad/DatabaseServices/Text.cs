// Stand-in for the CAD host's single-line text, attribute definitions and attribute references.
// There are no fonts: text extents are estimated with every character Height x WidthFactor wide.
using Newtonsoft.Json;
using Solvania.Gscad.Geometry;

namespace Solvania.Gscad.DatabaseServices
{
    public enum TextHorizontalMode
    {
        TextLeft = 0,
        TextCenter = 1,
        TextRight = 2,
        TextAlign = 3,
        TextMid = 4,
        TextFit = 5,
    }

    public enum TextVerticalMode
    {
        TextBase = 0,
        TextBottom = 1,
        TextVerticalMid = 2,
        TextTop = 3,
    }

    public class DBText : Entity
    {
        [JsonProperty]
        public Point3d Position { get; set; }

        /// <summary>
        /// Where the text is anchored in every mode but TextLeft; the end of the span for TextFit and
        /// TextAlign.
        /// </summary>
        [JsonProperty]
        public Point3d AlignmentPoint { get; set; }

        [JsonProperty]
        public double Height { get; set; } = 2.5;

        [JsonProperty]
        public double WidthFactor { get; set; } = 1.0;

        [JsonProperty]
        public string TextString { get; set; } = "";

        [JsonProperty]
        public TextHorizontalMode HorizontalMode { get; set; }

        [JsonProperty]
        public TextVerticalMode VerticalMode { get; set; }

        [JsonProperty]
        public ObjectId TextStyleId { get; set; }

        public override Extents3d GeometricExtents
        {
            get
            {
                var width = (TextString?.Length ?? 0) * Height * WidthFactor;
                double minX;
                double maxX;
                switch (HorizontalMode)
                {
                    case TextHorizontalMode.TextLeft:
                        minX = Position.X;
                        maxX = minX + width;
                        break;
                    case TextHorizontalMode.TextRight:
                        maxX = AlignmentPoint.X;
                        minX = maxX - width;
                        break;
                    case TextHorizontalMode.TextFit:
                    case TextHorizontalMode.TextAlign:
                        minX = Position.X;
                        maxX = AlignmentPoint.X;
                        break;
                    default:
                        minX = AlignmentPoint.X - width / 2;
                        maxX = minX + width;
                        break;
                }

                // VerticalMode is ignored here: the box always rises Height above the anchor,
                // while the host puts TextTop and TextVerticalMid text below or around its
                // alignment point.
                var baseY = HorizontalMode == TextHorizontalMode.TextLeft ? Position.Y : AlignmentPoint.Y;
                return new Extents3d(new Point3d(minX, baseY, Position.Z), new Point3d(maxX, baseY + Height, Position.Z));
            }
        }

        /// <summary>
        /// Null for empty text.
        /// </summary>
        public override Extents3d? Bounds => string.IsNullOrEmpty(TextString) ? (Extents3d?)null : GeometricExtents;

        /// <summary>
        /// Takes the text properties of another text.
        /// </summary>
        public void CopyFrom(DBObject other)
        {
            var text = (DBText)other;
            Position = text.Position;
            AlignmentPoint = text.AlignmentPoint;
            Height = text.Height;
            WidthFactor = text.WidthFactor;
            TextString = text.TextString;
            HorizontalMode = text.HorizontalMode;
            VerticalMode = text.VerticalMode;
            TextStyleId = text.TextStyleId;
            Layer = text.Layer;
        }

        public override void TransformBy(Matrix3d transform)
        {
            Position = Position.TransformBy(transform);
            AlignmentPoint = AlignmentPoint.TransformBy(transform);
            Height *= transform.GetScale();
        }
    }

    public class AttributeDefinition : DBText
    {
        [JsonProperty]
        public string Tag { get; set; }
    }

    public class AttributeReference : DBText
    {
        [JsonProperty]
        public string Tag { get; set; }

        /// <summary>
        /// Fixed false in this stub; the host gives true for a multiline attribute.
        /// </summary>
        public bool IsMTextAttribute => false;

        /// <summary>
        /// Takes the definition's tag, text and properties, placed by the block transform.
        /// </summary>
        public void SetAttributeFromBlock(AttributeDefinition definition, Matrix3d blockTransform)
        {
            CopyFrom(definition);
            Tag = definition.Tag;
            TransformBy(blockTransform);
        }
    }
}
