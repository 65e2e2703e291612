// Stand-in for the CAD host's Leader entity, only as the base of the mechanical annotation
// wrappers (Solvania.Mechanical) that wrap a native leader-based entity.
using System;

namespace Solvania.Gscad.DatabaseServices
{
    public class Leader : Entity
    {
        protected Leader(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {
        }
    }
}
