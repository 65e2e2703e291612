/*
 * Serves as an abstract IDispatch base for the COM classes here, such as Application. Because it
 * is marked ComVisible(false), it is not itself exposed to COM. Derived classes carry their own
 * COM attributes and inherit these four non-virtual IDispatch members as they are.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;


namespace IxmeZo
{
    [ComVisible (false)]
    public abstract class Dispatch : IDispatch
    {
        #region Implementations of IDispatch

        public void GetTypeInfoCount(out int infoCount)
        {
            throw new NotImplementedException ();
        }

        public void GetTypeInfo(int iTInfo, int lcid, out System.IntPtr info)
        {
            throw new NotImplementedException ();
        }

        public void GetIDsOfNames(ref Guid riid, ref System.IntPtr names, int countOfNames, int lcid, ref System.IntPtr dispatchId)
        {
            throw new NotImplementedException ();
        }

        public void Invoke (int dispatchIdMember, ref Guid riid, int lcid, short wFlags, ref DISPPARAMS dispatchParams, out object pVarResult, ref EXCEPINFO exceptionInfo, out int puArgErr)
        {
            throw new NotImplementedException ();
        }

        #endregion
    }
}
