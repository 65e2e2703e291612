// Stand-in for the host's API: namespaces that 005_SolvaniaMechanical/src/ACGIDEVIEW.cs imports but
// uses nothing from. A namespace only reaches another assembly with a type in it, so each holds an
// internal marker.
namespace Autodesk.AutoCAD.Runtime
{
    internal static class NamespaceMarker { }
}

namespace Autodesk.AutoCAD.Geometry
{
    internal static class NamespaceMarker { }
}

namespace GCRX
{
    internal static class NamespaceMarker { }
}
