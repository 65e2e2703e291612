/*
 * Wraps a native screw-thread dimension object so managed code can read and write its settings as
 * properties. GetNative turns the base class's UnmanagedObject handle into a typed
 * HC_DimScrewThread pointer, and every accessor passes that pointer to a Module1 routine. Most
 * screw and text settings take an extra step: the pointer first goes through Module1.elc, and the
 * getter or setter runs on what that returns. Radius, DimensionScale and EntityStyle instead call
 * on the pointer directly. Each accessor ends with GC.KeepAlive(this), so the wrapper stays
 * reachable until the native call has returned.
 */
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
  public class HCDimScrewThread : Entity
  {
    /// <summary>
    /// Mirrors HC_DimScrewThread.eEntityStyle by numeric value: SelectNull is 0, SelectArc 1 and
    /// SelectCircle 2. EntityStyle casts between the two, so reordering these members changes which
    /// native value each one means. This is a distinct type from ISODimEntity.EntityStyleType,
    /// whose value 2 is SelectedLine rather than a circle.
    /// </summary>
    public enum EntityStyleType
    {
      SelectNull,
      SelectArc,
      SelectCircle
    }

    /// <summary>
    /// The pointer and autoDelete flag are handed unchanged to the Entity base. This class declares
    /// no fields of its own, so every value it exposes lives on the native side.
    /// </summary>
    internal HCDimScrewThread(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    /// <summary>
    /// Reinterprets the handle as a typed pointer without copying or checking it, so a zero handle
    /// yields a null pointer that is passed on to the Module1 calls. The KeepAlive in finally keeps
    /// this wrapper reachable until the handle has been read.
    /// </summary>
    internal unsafe HC_DimScrewThread* GetNative()
    {
      IntPtr unmanagedObject = base.UnmanagedObject;
      try
      {
        return (HC_DimScrewThread*)((void*)unmanagedObject);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Set-only: the value is written to the native object through Module1.elf, and there is no
    /// getter to read it back through this class.
    /// </summary>
    public unsafe double Radius
    {
      set
      {
        Module1.elf(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double DimensionScale
    {
      set
      {
        Module1.elk(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Like the int and double settings after it, this first resolves Module1.elc on the native
    /// pointer and then reads or writes the int on that result. The value passes through unchanged,
    /// with no range check on this side.
    /// </summary>
    public unsafe int ScrewStyle
    {
      get
      {
        int result = Module1.gtb(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gtc(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int ScrewInternalThread
    {
      get
      {
        int result = Module1.gsz(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gta(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int ScrewExternalThread
    {
      get
      {
        int result = Module1.gsx(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gsy(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int ScrewLength
    {
      get
      {
        int result = Module1.gsv(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gsw(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int TextColor
    {
      get
      {
        int result = Module1.gst(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gsu(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int LeaderColor
    {
      get
      {
        int result = Module1.gsr(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gss(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// The native flag is an int. The getter treats only values above zero as true, so 0 and any
    /// negative value read as false, and the setter always stores 1 or 0. Example: a stored 2 reads
    /// as true and becomes 1 if written back. The other Has... flags and IsAligned follow the same
    /// rule.
    /// </summary>
    public unsafe bool HasScrewLead
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsp(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gsq(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasScrewDirection
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsn(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gso(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasScrewDistance
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsl(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gsm(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasScrewInternalThread
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsj(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gsk(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasScrewExternalThread
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsh(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gsi(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasScrewLength
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsf(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gsg(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool IsAligned
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.gsd(Module1.elc(this.GetNative())) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.gse(Module1.elc(this.GetNative()), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe double ScrewSize
    {
      get
      {
        double result = Module1.gsb(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gsc(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double ScrewLead
    {
      get
      {
        double result = Module1.grz(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gsa(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Read-only here: there is a getter through Module1.grx but no setter, so this value can only
    /// change on the native side.
    /// </summary>
    public unsafe double ScrewDistance
    {
      get
      {
        double result = Module1.grx(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
    }

    public unsafe double TextHeight
    {
      get
      {
        double result = Module1.grv(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.grw(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double TextLine
    {
      get
      {
        double result = Module1.grt(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gru(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double TextToDimensionLine
    {
      get
      {
        double result = Module1.grr(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.grs(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double OutDimensionLine
    {
      get
      {
        double result = Module1.grp(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.grq(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double ArrowSize
    {
      get
      {
        double result = Module1.grn(Module1.elc(this.GetNative()));
        GC.KeepAlive(this);
        return result;
      }
      set
      {
        Module1.gro(Module1.elc(this.GetNative()), value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Unlike the screw settings, this works on the native pointer directly rather than on the
    /// Module1.elc result. The casts keep the integer value, so a native value outside 0–2 comes
    /// back as an unnamed EntityStyleType instead of failing.
    /// </summary>
    public unsafe HCDimScrewThread.EntityStyleType EntityStyle
    {
      get
      {
        HC_DimScrewThread.eEntityStyle result = Module1.eld(this.GetNative());
        GC.KeepAlive(this);
        return (HCDimScrewThread.EntityStyleType)result;
      }
      set
      {
        Module1.elj(this.GetNative(), (HC_DimScrewThread.eEntityStyle)value);
        GC.KeepAlive(this);
      }
    }
  }
}
