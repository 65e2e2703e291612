/*
 * Exposes a native tolerance entity, built on the Leader wrapper, as managed properties. Each
 * accessor casts the base handle to HC_ToleranceEnt2018 via GetNative and calls one Module1
 * routine on it directly. Flags are stored as ints: they read as true only when above zero, and
 * setters write 1 or 0. SetAllScale is the one static member and passes only a scale, with no
 * instance pointer.
 */
using Solvania.Gscad.DatabaseServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
  public class HCToleranceEnt2018 : Leader
  {
    internal HCToleranceEnt2018(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    internal unsafe HC_ToleranceEnt2018* GetNative()
    {
      IntPtr unmanagedObject = base.UnmanagedObject;
      try
      {
        return (HC_ToleranceEnt2018*)((void*)unmanagedObject);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }

    public unsafe bool IsNoLeader
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.enz(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eok(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool IsCircle
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.enx(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eoi(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool IsAllOver
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.eny(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eoj(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Read-only here, so only the native side changes it. ItemCount, by contrast, can be written,
    /// and its int is passed through unchecked.
    /// </summary>
    public unsafe int CurrentEntry
    {
      get
      {
        int result = Module1.eoa(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
    }

    public unsafe int ItemCount
    {
      get
      {
        int result = Module1.enw(this.GetNative());
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.eoh(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Static and needs no instance: the scale goes to Module1.gtg without any entity pointer, so
    /// it is not tied to a single HCToleranceEnt2018.
    /// </summary>
    public static void SetAllScale(double scale)
    {
      Module1.gtg(scale);
    }
  }
}
