/*
 * Exposes a native TH_DimLeaderUA, derived from the Leader wrapper, through properties that pass
 * the GetNative pointer to Module1 routines. TextHeight and TextColor are read-only here. The
 * three tolerance and follow-text flags are stored as ints that read true only above zero and are
 * written as 1 or 0. PositionType converts between the managed TextPositionType and the native
 * TXTPOSTYPE by integer value, and the static SetAllScale takes no instance.
 */
using Solvania.Gscad.DatabaseServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
  public class THDimLeaderUA : Leader
  {
    internal THDimLeaderUA(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    internal unsafe TH_DimLeaderUA* GetNative()
    {
      IntPtr unmanagedObject = base.UnmanagedObject;
      try
      {
        return (TH_DimLeaderUA*)((void*)unmanagedObject);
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
        double result = Module1.gwa(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
    }

    public unsafe int TextColor
    {
      get
      {
        int result = Module1.gvy(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
    }

    public unsafe bool HasToleranceNumber
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.euq(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eur(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasToleranceOffset
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.eus(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eut(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasFollowText
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.euu(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.euv(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// The casts keep the number on both sides, so a value outside the named members is passed to
    /// the native object unchecked.
    /// </summary>
    public unsafe TextPositionType PositionType
    {
      get
      {
        TH_DimLeaderUA.TXTPOSTYPE result = Module1.euo(this.GetNative());
        GC.KeepAlive(this);
        return (TextPositionType)result;
      }
      set
      {
        Module1.eup(this.GetNative(), (TH_DimLeaderUA.TXTPOSTYPE)value);
        GC.KeepAlive(this);
      }
    }

    public static void SetAllScale(double scale)
    {
      Module1.gvw(scale);
    }

    /// <summary>
    /// Values run Right 0, Left 1, Top 2, Bottom 3 and Total 4. These numbers are what PositionType
    /// exchanges with TH_DimLeaderUA.TXTPOSTYPE, so reordering members changes their meaning.
    /// </summary>
    public enum TextPositionType
    {
      Right,
      Left,
      Top,
      Bottom,
      Total
    }
  }
}
