// Stand-in for the CAD host's API: namespaces that the parts import but use nothing from (the last
// three by Solvania.Mechanical/ACGIDEVIEW.cs). A namespace only reaches another assembly
// with a type in it, so each holds an internal marker.
namespace Solvania.Gscad.Colors
{
    internal static class NamespaceMarker { }
}

namespace Solvania.Gscad.GraphicsInterface
{
    internal static class NamespaceMarker { }
}

namespace Solvania.Gscad.Internal
{
    internal static class NamespaceMarker { }
}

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
