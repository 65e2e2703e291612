/*
 * Wraps a native central-hole dimension as a managed Leader. Each property calls a Module1 native
 * function on the pointer that GetNative returns, then calls GC.KeepAlive so the wrapper stays
 * reachable until that call returns. The static SetAllScale passes a scale to native code without
 * any instance.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 量化中心孔
/// </summary>
public class THDimCentralHole : Leader {
    internal THDimCentralHole(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Casts the stored unmanaged pointer to the native central-hole type without checking it, so
    /// the wrapper must have been built over that kind of object.
    /// </summary>
    internal unsafe TH_DimCentralHole1* GetNative() {
        TH_DimCentralHole1* result = (TH_DimCentralHole1*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 标注比例
    /// </summary>
    public unsafe double DimensionScale {
        // There is no getter, so a scale written here can't be read back through this class.
        set {
            Module1.fad(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 样式
    /// </summary>
    public unsafe int Style {
        get {
            int value = Module1.ezp(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.ezw(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否显示国标说明文字
    /// </summary>
    public unsafe bool HasNationalStandardText {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            // The flag goes to native code as 1 or 0. The getter below treats any nonzero byte as
            // true.
            Module1.ezx(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.ezq(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// 设置所有量化中心孔标注比例
    public static void SetAllScale(double scale) => Module1.gvs(scale);
}
