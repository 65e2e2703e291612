/*
 * Represents a native HC_DimRough entity as a managed Entity. Each property calls GetNative to get
 * a typed pointer and passes it to a separate ExternMethods getter or setter, so values live only
 * on the native side and nothing is cached here. Three public enums match native enums by number
 * and are converted with plain casts in both directions. SetAllScale is the only static member and
 * needs no instance.
 */
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;
using System.Runtime.CompilerServices;
using System;


namespace Solvania.Mechanical
{
    /// <summary>
    /// 表面粗糙度
    /// </summary>
    public unsafe class HCDimRough : Entity
    {
        /// <summary>
        /// The constructor is internal, so only code in this assembly creates these wrappers. Both
        /// arguments go unchanged to the Entity constructor.
        /// </summary>
        internal HCDimRough(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {

        }
        /// <summary>
        /// Reinterprets the pointer without any check, so callers depend on it really addressing an
        /// HC_DimRough.
        /// </summary>
        internal unsafe Solvania.Mechanical.HC_DimRough* GetNative()
        {
            return (Solvania.Mechanical.HC_DimRough*)this.UnmanagedObject.ToPointer();
        }

        public double Radius
        {
            get
            {
                return ExternMethods.gpu(GetNative());
            }
            set
            {
                ExternMethods.gpt(GetNative(), value);
            }
        }

        public double TextHeight
        {
            get
            {
                return ExternMethods.gpq(GetNative());
            }
            set
            {
                ExternMethods.gpp(GetNative(), value);
            }
        }

        public double SymbolHeight
        {
            get
            {
                return ExternMethods.gpo(GetNative());
            }
            set
            {
                ExternMethods.gpn(GetNative(), value);
            }
        }

        public double SymbolTotalHeight
        {
            get
            {
                return ExternMethods.gpm(GetNative());
            }
            set
            {
                ExternMethods.gpl(GetNative(), value);
            }
        }

        public bool IsSameSet
        {
            get
            {
                return ExternMethods.gpk(GetNative());
            }
            set
            {
                ExternMethods.gpj(GetNative(), value);
            }
        }

        /// <summary>
        /// The numbers are what crosses to native code. The RoughType setter casts by numeric
        /// value, so RemoveMaterials is sent as 2, and renumbering or reordering these members
        /// changes what the native object receives.
        /// </summary>
        public enum RoughSymbolType
        {
            ArbitraryProcessing= 0,

            NotRemoveMaterials= 1,

            RemoveMaterials= 2,

            PostWeldingProcessing= 3
        }

        public RoughSymbolType RoughType
        {
            get
            {
                // An int-to-enum cast never fails in C#, so a native value with no member here,
                // such as 4, comes back as an unnamed RoughSymbolType rather than as an error.
                return (RoughSymbolType)ExternMethods.gpi(GetNative());
            }
            set
            {
                ExternMethods.gph(GetNative(), (Solvania.Mechanical.HC_DimRough.RoughType)value);
            }
        }

        /// <summary>
        /// These values are converted to the native JiaGongWenLi type by number, so None goes
        /// across as 0 and ParallelSymbol as 1. Keep these numbers fixed.
        /// </summary>
        public enum ProcessingTextureType
        {
            None= 0,

            ParallelSymbol= 1,

            VerticalSymbol= 2,

            CrossSymbol= 3,

            M= 4,

            C= 5,

            R= 6,

            P= 7
        }

        public ProcessingTextureType ProcessingTexture
        {
            get
            {
                return (ProcessingTextureType)ExternMethods.gpg(GetNative());
            }
            set
            {
                ExternMethods.gpf(GetNative(), (Solvania.Mechanical.HC_DimRough.JiaGongWenLi)value);
            }
        }

        /// <summary>
        /// AttachType casts these values to the native PosType by number. OnLine is sent as 1, and
        /// a value is read back as OnLine only when native code returns 1.
        /// </summary>
        public enum PositionType
        {
            PositionNone= 0,

            OnLine= 1,

            OnArc= 2
        }

        public PositionType AttachType
        {
            get
            {
                return (PositionType)ExternMethods.gpe(GetNative());
            }
            set
            {
                ExternMethods.gpd(GetNative(), (Solvania.Mechanical.HC_DimRough.PosType)value);
            }
        }

        public double LeaderHeadSize
        {
            get
            {
                return ExternMethods.gpa(GetNative());
            }
            set
            {
                ExternMethods.goz(GetNative(), value);
            }
        }

        public int LeaderColor
        {
            get
            {
                return ExternMethods.goy(GetNative());
            }
            set
            {
                ExternMethods.gox(GetNative(), value);
            }
        }

        public int TextColor
        {
            get
            {
                return ExternMethods.gow(GetNative());
            }
            set
            {
                ExternMethods.gov(GetNative(), value);
            }
        }

        public int SymbolColor
        {
            get
            {
                return ExternMethods.gou(GetNative());
            }
            set
            {
                ExternMethods.got(GetNative(), value);
            }
        }

        /// <summary>
        /// A per-object scale, unlike SetAllScale, which takes no pointer and so is not tied to
        /// this entity.
        /// </summary>
        public double DimensionScale
        {
            get
            {
                return ExternMethods.gor(GetNative());
            }
            set
            {
                ExternMethods.gos(GetNative(), value);
            }
        }

        /// <summary>
        /// Passes the scale straight to native code without an object pointer, so it can be called
        /// before any HCDimRough instance exists, or without one at all.
        /// </summary>
        public static void SetAllScale(double scale)
        {
            ExternMethods.grd(scale);
        }
    }
}
