/*
 * Snapshots an attribute definition's tag, default text, nominal width, height and object id as
 * read-only values. Both constructors go through LoadData, which throws on a null definition or
 * one whose ObjectId is not valid. The width sizes BOM text later: ToAttributeReference stores it
 * as DEFWIDTH, and ToBodyBlockReference compares serial-number text against it.
 */
namespace IxmeZo.Standard
{
    using Solvania.Gscad.DatabaseServices;
    using Solvania.Gscad.Geometry;
    using Solvania.Gscad.GraphicsInterface;
    using Solvania.Gscad.Runtime;
    using System;

    internal class BomAttributeDefinitionModel
    {
        public BomAttributeDefinitionModel(ObjectId attributeDefinitionId)
        {
            var attributeDefinition = attributeDefinitionId.OpenForRead<AttributeDefinition>();
            this.LoadData(attributeDefinition);
        }

        public BomAttributeDefinitionModel(AttributeDefinition attributeDefinition)
        {
            this.LoadData(attributeDefinition);
        }

        public string Tag { get; private set; }

        public string DefaultValue { get; private set; }

        public double DefaultWidth { get; private set; }

        public double DefaultHeight { get; private set; }

        public ObjectId AttributeDefinitionId { get; private set; }

        private void LoadData(AttributeDefinition attributeDefinition)
        {
            if (attributeDefinition == null || !attributeDefinition.ObjectId.IsValid)
            {
                throw new ArgumentException("Attribute definition is invalid or was not appended to database");
            }

            this.Tag = attributeDefinition.Tag;
            this.DefaultValue = attributeDefinition.TextString;
            if (attributeDefinition.HorizontalMode == TextHorizontalMode.TextFit)
            {
                // A fit-aligned definition spans Position to AlignmentPoint, so the X difference
                // is the width; Position.X 10 and AlignmentPoint.X 40 give 30.
                this.DefaultWidth = attributeDefinition.AlignmentPoint.X - attributeDefinition.Position.X;
            }
            else
            {
                // Other alignments store no span, so the width is measured from a temporary DBText
                // copied from the definition and showing the tag text, not the default value; with
                // no bounds the width is 0.
                using (var dbText = new DBText())
                {
                    dbText.CopyFrom(attributeDefinition);
                    dbText.TextString = attributeDefinition.Tag;
                    this.DefaultWidth = dbText.Bounds.HasValue
                        ? dbText.GeometricExtents.MaxPoint.X - dbText.GeometricExtents.MinPoint.X : 0;
                }
            }

            this.DefaultHeight = attributeDefinition.Height;
            this.AttributeDefinitionId = attributeDefinition.ObjectId;
        }
    }
}
