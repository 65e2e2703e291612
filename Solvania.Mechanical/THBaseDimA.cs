/*
 * Exposes a native dimension object through managed properties and methods. The accessors and the
 * two getter methods read the pointer with GetNative, pass it to a matching native call, then call
 * GC.KeepAlive so this wrapper stays reachable until that call has returned. Booleans cross the
 * boundary as ints, and both enums cross as their underlying int values.
 */
using System;

namespace Solvania.Mechanical
{
    /// <summary>
    /// 基准尺寸
    /// </summary>
    public partial class THBaseDimA : THDimBaseA
    {
        /// <summary>
        /// Only code in this assembly can wrap a pointer; the pointer and autoDelete flag go
        /// unchanged to the base class.
        /// </summary>
        internal THBaseDimA(nint unmanagedPointer, bool autoDelete)
            : base(unmanagedPointer, autoDelete)
        {
        }

        /// <summary>
        /// 获取原生对象指针
        /// </summary>
        /// <returns>返回对象指针</returns>
        internal new IntPtr GetNative()
        {
            // This hides the base GetNative and reads UnmanagedObject, keeping this instance alive
            // until the read completes.
            IntPtr pointer = UnmanagedObject;
            GC.KeepAlive(this);
            return pointer;
        }

        /// <summary>
        /// This property is read-only and defers to GetStartPointScale, so the property and the
        /// method return the same native value.
        /// </summary>
        public double StartPointScale
        {
            get { return GetStartPointScale(); }
        }

        public double DistanceFromEntity
        {
            get { return GetDistanceFromEntity(); }
        }

        public bool IsLeaderDimension
        {
            get
            {
                // Any nonzero native result counts as true; the setter sends exactly 1 or 0.
                int result = IsLeaderDimensionNative(GetNative());
                GC.KeepAlive(this);
                return result != 0;
            }
            set
            {
                SetLeaderDimensionNative(GetNative(), value ? 1 : 0);
                GC.KeepAlive(this);
            }
        }

        public bool IsGoalDimension
        {
            get
            {
                int result = IsGoalDimensionNative(GetNative());
                GC.KeepAlive(this);
                return result != 0;
            }
            set
            {
                SetGoalDimensionNative(GetNative(), value ? 1 : 0);
                GC.KeepAlive(this);
            }
        }

        public BaseDimensionType BaseDimension
        {
            get
            {
                int type = GetBaseDimensionNative(GetNative());
                GC.KeepAlive(this);
                // The cast is unchecked, so a native value such as 7 becomes an undefined
                // BaseDimensionType instead of throwing; switches on it need a default branch.
                return (BaseDimensionType)type;
            }
            set
            {
                // This writes the underlying int, so Rectangle sends 2.
                SetBaseDimensionNative(GetNative(), (int)value);
                GC.KeepAlive(this);
            }
        }

        public DimensionStartPointType DimensionStartPoint
        {
            get
            {
                int type = GetDimensionStartPointNative(GetNative());
                GC.KeepAlive(this);
                return (DimensionStartPointType)type;
            }
            set
            {
                SetDimensionStartPointNative(GetNative(), (int)value);
                GC.KeepAlive(this);
            }
        }

        public double GetStartPointScale()
        {
            double scale = GetStartPointScaleNative(GetNative());
            GC.KeepAlive(this);
            return scale;
        }

        public double GetDistanceFromEntity()
        {
            double distance = GetDistanceFromEntityNative(GetNative());
            GC.KeepAlive(this);
            return distance;
        }

        /// <summary>
        /// 基准形状
        /// </summary>
        public enum BaseDimensionType : int
        {
            /// <summary>
            /// These numbers are what the native calls send and receive, so renumbering members
            /// changes the values exchanged.
            /// </summary>
            None = 0,
            Circle = 1,
            Rectangle = 2,
            Line = 3,
        }

        /// <summary>
        /// 起点样式
        /// </summary>
        public enum DimensionStartPointType : int
        {
            None = 0,
            Line = 1,
            FillFortyFive = 2,
            FillFortyFiveNone = 3,
            FillSixty = 4,
            FillSixtyNone = 5,
        }
    }
}
