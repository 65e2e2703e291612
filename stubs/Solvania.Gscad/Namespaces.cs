// Stand-in for the CAD host's API: namespaces that the parts import but use nothing from.
namespace Solvania.Gscad.Colors { }
namespace Solvania.Gscad.GraphicsInterface { }
namespace Solvania.Gscad.Internal { }
