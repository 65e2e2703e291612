/*
 * Wraps a native elevation annotation as a managed Entity. Its properties forward to Module1
 * functions through the typed pointer from GetNative, and each call is followed by GC.KeepAlive so
 * the wrapper outlives the native call. Sizes are doubles, while colours, precision and type are
 * raw ints. DimensionScale and Direction are write-only. Static members pass a scale to native
 * code and convert colour values through native functions, and none of them need an instance.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 标高标注
/// </summary>
public class THElevEnt : Entity {
    internal THElevEnt(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Casts the stored pointer to the native elevation type without a check. All instance
    /// accessors go through it.
    /// </summary>
    internal unsafe TH_ElevEnt* GetNative() {
        TH_ElevEnt* result = (TH_ElevEnt*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 文字高度
    /// </summary>
    public unsafe double TextHeight {
        get {
            double value = Module1.fdj(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdi(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 符号高度
    /// </summary>
    public unsafe double SymbolHeight {
        get {
            double value = Module1.fdl(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdk(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标注比例
    /// </summary>
    public unsafe double DimensionScale {
        set {
            // There is no getter, so neither this scale nor Direction below can be read back
            // through this class.
            Module1.fea(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字颜色
    /// </summary>
    public unsafe int TextColor {
        get {
            // Colours are plain ints here. These properties don't call FromDataColor or
            // ToDataColor, so callers must apply any conversion themselves.
            int value = Module1.fdn(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdm(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 符号颜色
    /// </summary>
    public unsafe int SymbolColor {
        get {
            int value = Module1.fdp(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdo(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标高精度
    /// </summary>
    public unsafe int Precision {
        get {
            // Passed through unchanged in both directions, and no range is checked here.
            int value = Module1.fdr(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdq(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标高类型
    /// </summary>
    public unsafe int Type {
        get {
            int value = Module1.fdu(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fdt(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标高方向
    /// </summary>
    public unsafe int Direction {
        set {
            Module1.fds(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否固定文字
    /// </summary>
    public unsafe bool IsFixedText {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            // Written as 1 or 0 but read back directly as a bool, not as a byte tested against
            // zero.
            Module1.fdv(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            bool value = Module1.fdw(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 设置所有标高标注比例
    /// </summary>
    public static void SetAllScale(double scale) => Module1.gxd(scale);

    /// <summary>
    /// 数据库颜色值转为实际颜色值
    /// </summary>
    public static int FromDataColor(int dataColor) {
        // A pure pass-through to native code. No KeepAlive is needed because no managed object's
        // pointer is in use.
        return Module1.gue(dataColor);
    }

    /// <summary>
    /// 实际颜色值转为数据库颜色值
    /// </summary>
    public static int ToDataColor(int realColor) {
        return Module1.guf(realColor);
    }
}
