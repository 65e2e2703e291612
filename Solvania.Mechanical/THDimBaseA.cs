/*
 * Wraps a native TH_DimBaseA as a managed Leader and exposes its settings as properties. Each
 * accessor reaches the native object through GetNative and calls a matching ExternMethods
 * function, so the managed side holds no state. HCDimBase2018 derives from this class and reuses
 * these properties, and its static SetAllScale forwards here.
 */
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;
using System.Runtime.CompilerServices;
using System;


namespace Solvania.Mechanical
{
    /// <summary>
    /// 尺寸基准图形
    /// </summary>
    public unsafe class THDimBaseA : Leader
    {
        internal THDimBaseA(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
        {

        }
        /// <summary>
        /// The cast is unchecked and non-virtual. A derived class that hides GetNative does not
        /// change which pointer type these properties use.
        /// </summary>
        internal unsafe Solvania.Mechanical.TH_DimBaseA* GetNative()
        {
            return (Solvania.Mechanical.TH_DimBaseA*)this.UnmanagedObject.ToPointer();
        }

        public double Radius
        {
            get
            {
                return ExternMethods.efw(GetNative());
            }
            set
            {
                ExternMethods.efx(GetNative(), value);
            }
        }

        public double TextHeight
        {
            get
            {
                return ExternMethods.egc(GetNative());
            }
            set
            {
                ExternMethods.egd(GetNative(), value);
            }
        }

        /// <summary>
        /// The property has only a setter, so the scale is sent to the native object but cannot be
        /// read back through this wrapper.
        /// </summary>
        public double DimensionScale
        {
            set
            {
                ExternMethods.eha(GetNative(), value);
            }
        }

        public int TextColor
        {
            get
            {
                return ExternMethods.ege(GetNative());
            }
            set
            {
                ExternMethods.egf(GetNative(), value);
            }
        }

        public int SymbolColor
        {
            get
            {
                return ExternMethods.egg(GetNative());
            }
            set
            {
                ExternMethods.egh(GetNative(), value);
            }
        }

        public int LeaderColor
        {
            get
            {
                return ExternMethods.egi(GetNative());
            }
            set
            {
                ExternMethods.egj(GetNative(), value);
            }
        }

        /// <summary>
        /// Color and line-width values pass through as plain ints, with no range check on this
        /// side.
        /// </summary>
        public int LineWidth
        {
            get
            {
                return ExternMethods.egk(GetNative());
            }
            set
            {
                ExternMethods.egl(GetNative(), value);
            }
        }

        public int SymbolLineWidth
        {
            get
            {
                return ExternMethods.egm(GetNative());
            }
            set
            {
                ExternMethods.egn(GetNative(), value);
            }
        }

        public int LeaderLineWidth
        {
            get
            {
                return ExternMethods.ego(GetNative());
            }
            set
            {
                ExternMethods.egp(GetNative(), value);
            }
        }

        public bool IsAutoSize
        {
            get
            {
                return ExternMethods.egy(GetNative());
            }
            set
            {
                ExternMethods.egz(GetNative(), value);
            }
        }

        /// <summary>
        /// These members are sent to native code by number through the cast in DimensionBase, so
        /// TestedElement goes across as 2. Keep these numbers fixed.
        /// </summary>
        public enum DimensionBaseType
        {
            BenchmarkElements= 0,

            OptionalBenchmarkElements= 1,

            TestedElement= 2,

            BenchmarkTarget= 3
        }

        public DimensionBaseType DimensionBase
        {
            get
            {
                // Casting an int to an enum never throws, so an unknown native value such as 7 is
                // returned as an unnamed DimensionBaseType.
                return (DimensionBaseType)ExternMethods.egq(GetNative());
            }
            set
            {
                ExternMethods.egr(GetNative(), (Solvania.Mechanical.TH_DimBaseA.DimBaseType)value);
            }
        }

        public enum DimensionEntityType
        {
            DimensionNone= 0,

            OnLine= 1,

            OnArc= 2
        }

        public DimensionEntityType DimensionEntity
        {
            get
            {
                return (DimensionEntityType)ExternMethods.egs(GetNative());
            }
            set
            {
                ExternMethods.egt(GetNative(), (Solvania.Mechanical.TH_DimBaseA.DimEntType)value);
            }
        }

        /// <summary>
        /// BaseDirect casts these values by number to the native BaseDirect enum, so Aligned is
        /// sent as 2 and Horizontal as 0.
        /// </summary>
        public enum DirectionType
        {
            Horizontal= 0,

            Vertical= 1,

            Aligned= 2
        }

        public DirectionType BaseDirect
        {
            get
            {
                return (DirectionType)ExternMethods.egu(GetNative());
            }
            set
            {
                ExternMethods.egv(GetNative(), (Solvania.Mechanical.TH_DimBaseA.BaseDirect)value);
            }
        }

        /// <summary>
        /// The method is static and takes no pointer, so it works without an instance.
        /// HCDimBase2018.SetAllScale calls this method.
        /// </summary>
        public static void SetAllScale(double scale)
        {
            ExternMethods.gyo(scale);
        }
    }


}
