// Stand-in for the CAD host's Solvania.Gscad.Runtime base class of every managed wrapper: it holds
// the native pointer a wrapper stands for and whether disposing it deletes the native object.
using System;

namespace Solvania.Gscad.Runtime
{
    public abstract class DisposableWrapper : IDisposable
    {
        protected DisposableWrapper()
        {
        }

        protected DisposableWrapper(IntPtr unmanagedPointer, bool autoDelete)
        {
            UnmanagedObject = unmanagedPointer;
            AutoDelete = autoDelete;
        }

        public IntPtr UnmanagedObject { get; protected set; }

        public bool AutoDelete { get; set; }

        public void Dispose() => DeleteUnmanagedObject();

        protected virtual void DeleteUnmanagedObject()
        {
        }
    }
}
