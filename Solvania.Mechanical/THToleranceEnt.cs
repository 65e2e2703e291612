/*
 * Wraps a native tolerance annotation as a managed Leader. Each property forwards to a Module1
 * function through the pointer from GetNative, with GC.KeepAlive after each call. Flags go out as
 * 1 or 0 and come back as bytes tested against zero. CurrentEntry is read-only, and SetAllScale is
 * static.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 公差标注
/// </summary>
public class THToleranceEnt : Leader {
    internal THToleranceEnt(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Reinterprets the base pointer as the native tolerance type without a check.
    /// </summary>
    internal unsafe TH_ToleranceEnt* GetNative() {
        TH_ToleranceEnt* result = (TH_ToleranceEnt*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 是否为端点公差
    /// </summary>
    public unsafe bool IsNoLeader {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.gxf(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            // Any nonzero byte counts as true. The setter sends only 1 or 0.
            byte rawValue = Module1.elx(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否是圆
    /// </summary>
    public unsafe bool IsCircle {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.emf(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.elw(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 当前打开窗口项
    /// </summary>
    public unsafe int CurrentEntry {
        get {
            // Read-only, so it can't be set through this wrapper.
            int value = Module1.emi(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 公差项数
    /// </summary>
    public unsafe int ItemCount {
        get {
            int value = Module1.elv(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            // The count is passed through unchanged. No upper bound or negative check is made
            // here.
            Module1.eme(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// 设置所有公差标注比例
    public static void SetAllScale(double scale) {
        Module1.gxe(scale);
    }
}
