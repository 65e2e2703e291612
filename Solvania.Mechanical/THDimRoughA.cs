/*
 * Exposes a native surface-roughness annotation as a managed Entity. Each property forwards to a
 * Module1 native function through the typed pointer from GetNative. Sizes and colours can be read
 * and written. The attachment, symbol type, texture and the two corner symbols are read-only and
 * come back as nested enums cast from native integers. Every accessor calls GC.KeepAlive after its
 * native call so the wrapper can't be collected while native code uses its pointer. The static
 * SetAllScale passes a scale to native code without an instance.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 粗糙度标注
/// </summary>
public class THDimRoughA : Entity {
    /// <summary>
    /// The pointer and autoDelete are handed to Entity unchanged. The constructor is internal, so
    /// these wrappers are created only inside this assembly.
    /// </summary>
    internal THDimRoughA(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Casts the stored pointer to the native roughness type without a check, and every accessor
    /// below starts here. The KeepAlive here covers only the pointer read, which is why each caller
    /// repeats it after its own native call.
    /// </summary>
    internal unsafe TH_DimRoughA* GetNative() {
        TH_DimRoughA* result = (TH_DimRoughA*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 编注半径,单位MM
    /// </summary>
    public unsafe double Radius {
        get {
            double value = Module1.ewf(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.ewg(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字大小
    /// </summary>
    public unsafe double TextHeight {
        get {
            double value = Module1.exk(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.exj(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 平均粗糙度
    /// </summary>
    public unsafe double AverageRoughness {
        get {
            double value = Module1.exm(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.exl(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 最大波峰高
    /// </summary>
    public unsafe double MaximumPeakHeight {
        get {
            double value = Module1.exo(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.exn(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字距离
    /// </summary>
    public unsafe double TextDistance {
        get {
            double value = Module1.exu(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.ext(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标注比例
    /// </summary>
    public unsafe double DimensionScale {
        // There is only a setter, so the instance scale can't be read back here. SetAllScale below
        // is the static form and needs no instance.
        set {
            Module1.gwg(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// 标注比例
    public static void SetAllScale(double scale) => Module1.gwf(scale);

    /// <summary>
    /// 标注颜色
    /// </summary>
    public unsafe ushort SymbolColor {
        get {
            // Colours travel as 16-bit unsigned values in both directions, so nothing is converted
            // here.
            ushort value = Module1.exq(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.exp(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字颜色
    /// </summary>
    public unsafe ushort TextColor {
        get {
            ushort value = Module1.exs(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.exr(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否全框串联
    /// </summary>
    public unsafe bool IsSameSet {
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            // Unlike HasPrefixText, the native result is used directly as a bool rather than as a
            // byte tested against zero.
            bool value = Module1.ewr(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        [param: MarshalAs(UnmanagedType.U1)]
        set {

            Module1.ews(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否有附加文本
    /// </summary>
    public unsafe bool HasPrefixText {
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            // Read-only. Any nonzero byte from native code counts as true, not just 1.
            byte rawValue = Module1.ewt(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 依附类型
    /// </summary>
    public unsafe PositionType AttachType {
        get {
            // The enum cast does not validate, so a native integer outside 0 to 2 yields a
            // PositionType with no named member instead of an error.
            PositionType value = (PositionType) Module1.ewh(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// Values are implicit and positional: PositionNone is 0, OnLine is 1 and OnArc is 2.
    /// Reordering the members would change how native integers are read.
    /// </summary>
    public enum PositionType {
        PositionNone,
        OnLine,
        OnArc,
    }

    /// <summary>
    /// 标注类型
    /// </summary>
    public unsafe RoughSymbolType RoughType {
        get {
            RoughSymbolType value = (RoughSymbolType) Module1.ewj(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    public enum RoughSymbolType {
        ArbitraryProcessing,
        NotRemoveMaterials,
        RemoveMaterials,
        PostWeldingProcessing,
    }

    /// <summary>
    /// 加工纹理
    /// </summary>
    public unsafe ProcessingTextureType ProcessingTexture {
        get {
            ProcessingTextureType value = (ProcessingTextureType) Module1.ewp(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// Members take 0 through 7 by position, for example M is 4 and P is 7. These are the integers
    /// ProcessingTexture receives from native code.
    /// </summary>
    public enum ProcessingTextureType {
        None,
        ParallelSymbol,
        VerticalSymbol,
        CrossSymbol,
        M,
        C,
        R,
        P,
    }

    /// <summary>
    /// 左上符号
    /// </summary>
    public unsafe RoughMode LeftUpperSymbol {
        get {
            RoughMode value = (RoughMode) Module1.ewl(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// Shared by LeftUpperSymbol and LeftDownSymbol. None is 0, Ra is 1, Ry is 2 and Rz is 3.
    /// </summary>
    public enum RoughMode {
        None,
        Ra,
        Ry,
        Rz,
    }

    /// <summary>
    /// 左下符号
    /// </summary>
    public unsafe RoughMode LeftDownSymbol {
        get {
            // Uses the same enum as LeftUpperSymbol but reads through a different native function,
            // so the two corners are independent.
            RoughMode value = (RoughMode) Module1.ewn(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }
}
