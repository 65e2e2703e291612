/*
 * Exposes a native HC_DimRotate entity to managed code through properties that keep no managed
 * state. Each accessor turns the unmanaged pointer into a typed pointer with GetNative and passes
 * it to its own ExternMethods function. Every read and write therefore goes straight to the native
 * object.
 */
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;
using System.Runtime.CompilerServices;
using System;

namespace Solvania.Mechanical
{
    [Wrapper("HC_DimRotate")]
    public unsafe class HCDimRotate : Entity
    {
        internal HCDimRotate(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {

        }
        /// <summary>
        /// The cast does not check the native type, so it depends on the pointer having been
        /// created for an HC_DimRotate.
        /// </summary>
        internal unsafe Solvania.Mechanical.HC_DimRotate* GetNative()
        {
            return (Solvania.Mechanical.HC_DimRotate*)this.UnmanagedObject.ToPointer();
        }

        public double ArrowRadius
        {
            get
            {
                return ExternMethods.gom(GetNative());
            }
            set
            {
                ExternMethods.gon(GetNative(), value);
            }
        }

        public double TextHeight
        {
            get
            {
                return ExternMethods.gok(GetNative());
            }
            set
            {
                ExternMethods.gol(GetNative(), value);
            }
        }

        public int TextColor
        {
            get
            {
                return ExternMethods.gof(GetNative());
            }
            set
            {
                ExternMethods.gog(GetNative(), value);
            }
        }

        public int SymbolColor
        {
            get
            {
                return ExternMethods.god(GetNative());
            }
            set
            {
                ExternMethods.goe(GetNative(), value);
            }
        }

        /// <summary>
        /// The property has only a setter, so the scale can be sent to the native object but cannot
        /// be read back through this class.
        /// </summary>
        public double Scale
        {
            set
            {
                ExternMethods.goa(GetNative(), value);
            }
        }

    }
}
