/*
 * Write-only inputs that UpdateAttributes sets on an implementation before calling Update for a
 * matched attribute.
 */
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace IxmeZo;

public interface IAttributeAlignmentUpdater
{
    AttributeDefinition Definition { set; }
    AttributeReference Reference { set; }
    Point3d BlockReferencePosition { set; }
    void Update();
}
