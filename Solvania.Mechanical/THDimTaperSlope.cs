/*
 * Wraps a native slope or taper annotation as a managed Leader. Each property forwards to a
 * Module1 native function through the pointer that GetNative returns. Boolean flags are read as
 * native bytes tested against zero but are written as bool values. The text colour is converted
 * between unsigned and signed 16-bit forms on the way in and out. Each accessor keeps the wrapper
 * alive with GC.KeepAlive until its native call returns, and the static SetAllScale needs no
 * instance.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 斜度锥度标注
/// </summary>
public class THDimTaperSlope : Leader {
    internal THDimTaperSlope(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Reinterprets the base pointer as the native taper-slope type. Nothing is checked, so the
    /// wrapper must have been constructed over such an object.
    /// </summary>
    internal unsafe TH_DimTaperSlope1* GetNative() {
        TH_DimTaperSlope1* result = (TH_DimTaperSlope1*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 文字高度
    /// </summary>
    public unsafe double TextHeight {
        get {
            double value = Module1.gwl(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.gwm(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 设置标注比例
    /// </summary>
    public unsafe double DimensionScale {
        // Write-only, so the scale can't be read back through this wrapper.
        set {
            Module1.gwk(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// 设置所有斜度标注比例
    public static void SetAllScale(double scale) => Module1.gwh(scale);

    /// <summary>
    /// 是否有角度
    /// </summary>
    public unsafe bool HasAngle {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.ezb(this.GetNative(), value);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            // Any nonzero byte counts as true. The setter above passes the bool itself rather than
            // 1 or 0.
            byte rawValue = Module1.eyo(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否带引线
    /// </summary>
    public unsafe bool HasLeader {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.eza(this.GetNative(), value);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.eyp(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否符号化标注
    /// </summary>
    public unsafe bool IsSymbolLabel {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.ezc(this.GetNative(), value);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.eyq(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 标注类型
    /// </summary>
    public unsafe bool IsTaper {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.eyz(this.GetNative(), value);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.eym(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 方向
    /// </summary>
    public unsafe int OrientType {
        get {
            // The orientation is a raw int in both directions, and no range is enforced here.
            int value = Module1.eyn(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.eyy(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字颜色
    /// </summary>
    public unsafe ushort TextColor {
        get {
            // The native colour is cast to ushort. In the default unchecked context a negative
            // value maps back, so -1 reads as 65535.
            ushort value = (ushort)Module1.gwi(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            // The cast to short keeps all 16 bits, so 40000 is sent as -25536. A colour written
            // here and read back by the getter comes out unchanged.
            Module1.gwj(this.GetNative(), (short) value);
            GC.KeepAlive(this);
        }
    }
}
