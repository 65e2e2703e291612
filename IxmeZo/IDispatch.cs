/*
 * Declares the COM IDispatch interface under its standard IID, so that managed code can call an
 * object's dispatch methods through its vtable.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace IxmeZo
{
    /// <summary>
    /// With an IUnknown-based layout, the methods map onto vtable slots in declaration order, so
    /// reordering them would call the wrong slots.
    /// </summary>
    [ComVisible(true), ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("00020400-0000-0000-C000-000000000046")]
    public interface IDispatch
    {
        [DispId(1)]
        void GetTypeInfoCount(out int infoCount);

        [DispId(2)]
        void GetTypeInfo(int iTInfo,
                         int lcid, out IntPtr info);

        [DispId(3)]
        void GetIDsOfNames(ref Guid riid,
                           ref IntPtr names, int countOfNames,
                           int lcid, ref IntPtr dispatchId);
        [DispId(4)]
        void Invoke(int dispatchIdMember,
                    ref Guid riid,
                    int lcid, short wFlags, ref DISPPARAMS dispatchParams,
                    out object pVarResult,
                    ref EXCEPINFO exceptionInfo,
                    out int puArgErr);
    }
}
