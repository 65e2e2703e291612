using System;

namespace Solvania.Mechanical
{
    /// <summary>
    /// 基准尺寸: the native half. The object behind the pointer is a TH_DimBaseA, as the inherited
    /// THDimBaseA members read it; each member here binds one entry point of the native module.
    /// </summary>
    public partial class THBaseDimA
    {
        private static unsafe int IsLeaderDimensionNative(IntPtr dim) => ExternMethods.IsLeaderDimension((TH_DimBaseA*)dim);

        private static unsafe void SetLeaderDimensionNative(IntPtr dim, int value) => ExternMethods.SetLeaderDimension((TH_DimBaseA*)dim, value);

        private static unsafe int IsGoalDimensionNative(IntPtr dim) => ExternMethods.IsGoalDimension((TH_DimBaseA*)dim);

        private static unsafe void SetGoalDimensionNative(IntPtr dim, int value) => ExternMethods.SetGoalDimension((TH_DimBaseA*)dim, value);

        private static unsafe int GetBaseDimensionNative(IntPtr dim) => ExternMethods.GetBaseDimension((TH_DimBaseA*)dim);

        private static unsafe void SetBaseDimensionNative(IntPtr dim, int type) => ExternMethods.SetBaseDimension((TH_DimBaseA*)dim, type);

        private static unsafe int GetDimensionStartPointNative(IntPtr dim) => ExternMethods.GetDimensionStartPoint((TH_DimBaseA*)dim);

        private static unsafe void SetDimensionStartPointNative(IntPtr dim, int type) => ExternMethods.SetDimensionStartPoint((TH_DimBaseA*)dim, type);

        private static unsafe double GetStartPointScaleNative(IntPtr dim) => ExternMethods.GetStartPointScale((TH_DimBaseA*)dim);

        private static unsafe double GetDistanceFromEntityNative(IntPtr dim) => ExternMethods.GetDistanceFromEntity((TH_DimBaseA*)dim);
    }
}
