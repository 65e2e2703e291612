/*
 * Wraps a native HC_DimBase2018 as a THDimBaseA. It inherits every base property unchanged and
 * adds only a typed view of the same unmanaged pointer and a static scale call that it forwards to
 * the base.
 */
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;
using System.Runtime.CompilerServices;
using System;

namespace Solvania.Mechanical
{
    /// <summary>
    /// 尺寸通用类
    /// </summary>
    public class HCDimBase2018 : THDimBaseA
    {
        internal HCDimBase2018(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {

        }
        /// <summary>
        /// This method hides the base GetNative rather than overriding it, so the inherited
        /// properties still use the TH_DimBaseA pointer. Only calls made through an HCDimBase2018
        /// reference reach this method.
        /// </summary>
        internal new unsafe Solvania.Mechanical.HC_DimBase2018* GetNative()
        {
            return (Solvania.Mechanical.HC_DimBase2018*)this.UnmanagedObject.ToPointer();
        }

        public new static void SetAllScale(double scale)
        {
            THDimBaseA.SetAllScale(scale);
        }
    }
}
