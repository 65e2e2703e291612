/*
 * Wraps a native TH_DimChamferUA so its text height, text colour, mode and two flags can be read
 * and written from managed code, each through a Module1 call on the pointer that GetNative
 * returns. Unlike most sibling wrappers, the flags here exchange bool directly with Module1 rather
 * than converting through an int. DimensionScale is set-only, and SetAllScale is static and takes
 * no entity pointer.
 */
using Solvania.Gscad.DatabaseServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
  public class THDimChamferUA : Entity
  {
    internal THDimChamferUA(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    internal unsafe TH_DimChamferUA* GetNative()
    {
      IntPtr unmanagedObject = base.UnmanagedObject;
      try
      {
        return (TH_DimChamferUA*)((void*)unmanagedObject);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }

    public unsafe double TextHeight
    {
      get
      {
        double result = Module1.esd(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.esg(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double DimensionScale
    {
      set
      {
        Module1.ets(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int TextColor
    {
      get
      {
        int result = Module1.ese(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.esf(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Mode is a plain int passed both ways unchanged; nothing here limits it to a range.
    /// </summary>
    public unsafe int Mode
    {
      get
      {
        int result = Module1.esh(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.esi(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// There is no &gt; 0 test or 1/0 conversion: the bool comes from Module1.esr and goes to
    /// Module1.ess as is. The U1 attributes marshal it as one byte.
    /// </summary>
    public unsafe bool IsTextArrange
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.esr(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.ess(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasDegree
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.etp(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.etq(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Static and instance-free: only the scale is passed, to Module1.gvt.
    /// </summary>
    public static void SetAllScale(double scale)
    {
      Module1.gvt(scale);
    }
  }
}
