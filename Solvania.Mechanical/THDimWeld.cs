/*
 * Wraps a native weld-symbol annotation as a managed Leader, and THDimWeld2011 views the same
 * unmanaged pointer through a second native type. Properties forward to Module1 functions on the
 * typed pointer from GetNative. Flags go out as 1 or 0 and come back as bytes tested against zero.
 * Symbol properties convert between nested enums and native enum types by plain casts that keep
 * the underlying integer. THDimWeld2011 hides GetNative and the two basic-symbol properties with
 * versions of its own, so which accessor runs depends on the static type of the reference. Static
 * helpers pass symbol values through native conversion functions without an instance.
 */
namespace Solvania.Mechanical;

using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;

/// <summary>
/// 焊接符号
/// </summary>
public class THDimWeld : Leader {
    /// <summary>
    /// The pointer and autoDelete go straight to Leader. The 2011 subclass reaches Leader through
    /// this constructor with the same arguments.
    /// </summary>
    internal THDimWeld(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// Casts to the native weld type without a check. THDimWeld2011 hides this method, but
    /// accessors declared in this class still call this version.
    /// </summary>
    internal unsafe TH_DimWeld* GetNative() {
        TH_DimWeld* result = (TH_DimWeld*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 标注比例
    /// </summary>
    public unsafe double DimensionScale {
        set {
            // Write-only instance scale. SetAllScale at the end of the class is the static,
            // instance-free form.
            Module1.fcf(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 文字大小
    /// </summary>
    public unsafe double TextHeight {
        get {
            double value = Module1.gwt(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.gwu(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 基线下方的焊接标记
    /// </summary>
    public unsafe int SymbolUnderBasePlate {
        get {
            // Read-only integer codes. This wrapper places no range or meaning on them.
            int value = Module1.far(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 基线上方的焊接标记
    /// </summary>
    public unsafe int SymbolUpperBasePlate {
        get {
            int value = Module1.fas(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 颜色
    /// </summary>
    public unsafe int TextColor {
        get {
            // Here the colour is a plain int, passed through unchanged in both directions.
            int value = Module1.gwr(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.gws(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否为现场焊标记
    /// </summary>
    public unsafe bool IsSiteSymbol {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            // Each flag setter in this class sends 1 or 0, and each getter treats any nonzero byte
            // as true, so a native 2 still reads as true.
            Module1.fbh(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.faj(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否有围焊符号
    /// </summary>
    public unsafe bool IsSurroundWeldSymbol {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.fbi(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.fak(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否有交错焊符号
    /// </summary>
    public unsafe bool IsStaggerWeldSymbol {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.fbj(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.fal(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 是否有尾部符号
    /// </summary>
    public unsafe bool IsTailSymbol {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.fbk(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.fam(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 箭头线一侧是否有三面焊符号
    /// </summary>
    public unsafe bool IsThreeSideWeldSymbolInArrow {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.fbn(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.fap(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 箭头线另一侧是否有三面焊符号
    /// </summary>
    public unsafe bool IsThreeSideWeldSymbolNotInArrow {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            Module1.fbo(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.faq(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// 问答中(箭头线一侧)的基本符号
    /// </summary>
    public unsafe BasicSymbolType BasicSymbolInArrow {
        get {
            // The enum cast keeps the integer, so DimensionV goes to native code as 8. A native
            // value above 27 comes back as an unnamed BasicSymbolType.
            BasicSymbolType value = (BasicSymbolType) Module1.fan(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            // The cast to the native enum relies on both enums sharing one numbering, because no
            // mapping table is applied.
            Module1.fbl(this.GetNative(), (TH_DimWeld.BASICSYMBOL) value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Members are numbered 0 to 27 by position. Inserting or reordering one would shift every
    /// symbol exchanged with native code.
    /// </summary>
    public enum BasicSymbolType {
        DimensionZero,
        DimensionCorner,
        DimensionII,
        DimensionBottom,
        DimensionNonCentralPoint,
        DimensionCentralPoint,
        DimensionCentralSeal,
        DimensionNonCentralSeal,
        DimensionV,
        DimensionSV,
        DimensionY,
        DimensionSY,
        DimensionU,
        DimensionSU,
        DimensionRoll,
        DimensionGroove,
        DimensionBurgle,
        DimensionSBurgle,
        DimensionHeap,
        DimensionEdge,
        DimensionWall,
        DimensionSurface,
        DimensionInclined,
        DimensionFold,
        DimensionSteepV,
        DimensionSteepSV,
        DimensionM,
        DimensionMR,
    }

    /// <summary>
    /// 问答中(箭头线下方或另一侧)的基本符号
    /// </summary>
    public unsafe BasicSymbolType BasicSymbolNotInArrow {
        get {
            BasicSymbolType value = (BasicSymbolType) Module1.fao(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fbm(this.GetNative(), (TH_DimWeld.BASICSYMBOL) value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 标记位置
    /// </summary>
    public unsafe DashedPositionType DashedPosition {
        get {
            DashedPositionType value = (DashedPositionType) Module1.fai(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            // The underlying number is what crosses to native code: DashedUp is sent as -1 and
            // DashedDown as 1.
            Module1.fbg(this.GetNative(), (TH_DimWeld.DASHEDPOSITION) value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// Values are explicit, not positional, so the default value 0 is NoDashed and the order of the
    /// members does not matter.
    /// </summary>
    public enum DashedPositionType {
        NoDashed = 0,
        DashedUp = -1,
        DashedDown = 1,
    }

    /// <summary>
    /// 符号类型
    /// </summary>
    public unsafe AuxiliarySymbolType AuxiliarySymbolInArrow {
        get {
            AuxiliarySymbolType value = (AuxiliarySymbolType) Module1.fat(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fbr(this.GetNative(), (TH_DimWeld.FZFH) value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// None is 0 and Smooth is 4. The same enum serves both sides of the arrow line.
    /// </summary>
    public enum AuxiliarySymbolType {
        None,
        Flat,
        Concave,
        Protrusion,
        Smooth,
    }

    /// <summary>
    /// Uses the same enum as the arrow side, but reads and writes through separate native functions
    /// so each side is held independently.
    /// </summary>
    public unsafe AuxiliarySymbolType AuxiliarySymbolNotInArrow {
        get {
            AuxiliarySymbolType value = (AuxiliarySymbolType) Module1.fau(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fbs(this.GetNative(), (TH_DimWeld.FZFH) value);
            GC.KeepAlive(this);
        }
    }

    /// 设置所有焊接设置标注比例
    public static void SetAllScale(double scale) => Module1.gwq(scale);
}

/// <summary>
/// [2011version]焊接符号
/// </summary>
public class THDimWeld2011 : THDimWeld {
    /// <summary>
    /// Passes straight through to THDimWeld, so both classes wrap the same unmanaged pointer.
    /// </summary>
    internal THDimWeld2011(IntPtr unmanagedPointer, [MarshalAs(UnmanagedType.U1)] bool autoDelete) : base(unmanagedPointer, autoDelete) {
    }

    /// <summary>
    /// The new modifier hides the base GetNative. Members of this class get the 2011 native type,
    /// while inherited members such as TextHeight still cast the same pointer to the older type.
    /// </summary>
    internal new unsafe TH_DimWeld2011* GetNative() {
        TH_DimWeld2011* result = (TH_DimWeld2011*) this.UnmanagedObject.ToPointer();
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// 与基本符号同侧的补充符号
    /// </summary>
    public unsafe int CommonSymbol {
        // A raw int in both directions, and nothing here limits its range.
        get {
            int value = Module1.fcs(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fcj(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 问答中(箭头线一侧)的基本符号
    /// </summary>
    public new unsafe int BasicSymbolInArrow {
        // Hides the enum-typed base property with an int-typed one. On a THDimWeld2011 reference
        // this native function runs, but the same object seen as a THDimWeld uses the base
        // accessor and its native function.
        get {
            int value = Module1.fct(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fck(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 问答中(箭头线下方或另一侧)的基本符号
    /// </summary>
    public new unsafe int BasicSymbolNotInArrow {
        get {
            int value = Module1.fcu(this.GetNative());
            GC.KeepAlive(this);
            return value;
        }
        set {
            Module1.fcl(this.GetNative(), value);
            GC.KeepAlive(this);
        }
    }

    /// <summary>
    /// 是否尾部线段闭合
    /// </summary>
    public unsafe bool IsTailClosed {
        [param: MarshalAs(UnmanagedType.U1)]
        set {
            // Sent as 1 or 0. The getter treats any nonzero byte as true.
            Module1.fcm(this.GetNative(), value ? 1 : 0);
            GC.KeepAlive(this);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        get {
            byte rawValue = Module1.fcv(this.GetNative());
            bool value = rawValue != 0;
            GC.KeepAlive(this);
            return value;
        }
    }

    /// <summary>
    /// Static and instance-free. The enum is cast to the native type, converted by native code, and
    /// cast back without validation, so a result outside 0 to 27 stays unnamed.
    /// </summary>
    public static THDimWeld.BasicSymbolType ToOldSymbol(THDimWeld.BasicSymbolType newSymbol) {
        return (THDimWeld.BasicSymbolType) Module1.gxa((TH_DimWeld.BASICSYMBOL) newSymbol);
    }

    /// <summary>
    /// Works like ToOldSymbol but goes through a separate native function, with the same unchecked
    /// casts on both sides.
    /// </summary>
    public static THDimWeld.BasicSymbolType FromOldSymbol(THDimWeld.BasicSymbolType oldSymbol) {
        return (THDimWeld.BasicSymbolType) Module1.gwz((TH_DimWeld.BASICSYMBOL) oldSymbol);
    }

    /// <summary>
    /// Unlike the two basic-symbol helpers, this one returns a plain int rather than an enum.
    /// </summary>
    public static int FromOldAuxiliarySymbol(THDimWeld.AuxiliarySymbolType oldSymbol) {
        return Module1.gwy((TH_DimWeld.FZFH) oldSymbol);
    }
}
