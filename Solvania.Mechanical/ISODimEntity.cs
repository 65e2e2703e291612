/*
 * Gives managed access to a native CISODimEntity. GetNative casts the Entity base's handle to that
 * type, and every property hands the pointer to one Module1 routine, followed by GC.KeepAlive so
 * the wrapper stays reachable through the call. Radius, the two angles, Scale, JigStep and
 * HasDrawText are set-only, so callers push these values in but cannot read them back through this
 * class. Boolean flags travel as ints and read true only above zero, and the two style enums map
 * to native enums by numeric value.
 */
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
  public class ISODimEntity : Entity
  {
    internal ISODimEntity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
    {
    }

    internal unsafe CISODimEntity* GetNative()
    {
      IntPtr unmanagedObject = base.UnmanagedObject;
      try
      {
        return (CISODimEntity*)((void*)unmanagedObject);
      }
      finally
      {
        GC.KeepAlive(this);
      }
    }

    public unsafe double Radius
    {
      set
      {
        Module1.eqz(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double StartAngle
    {
      set
      {
        Module1.erj(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double EndAngle
    {
      set
      {
        Module1.erk(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe double Scale
    {
      set
      {
        Module1.erl(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe int JigStep
    {
      set
      {
        Module1.eqw(this.GetNative(), value);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool NoDrawEntity
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.erh(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.era(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool HasDrawText
    {
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.eqx(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    public unsafe bool IsAttached
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        bool result = Module1.ere(this.GetNative()) > 0;
        GC.KeepAlive(this);
        return result;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        Module1.erf(this.GetNative(), value ? 1 : 0);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// The cast keeps the number, so EntityStyleType values 0–3 must match the order of the native
    /// entityStyle. This enum is separate from HCDimScrewThread.EntityStyleType, and the two number
    /// their members differently.
    /// </summary>
    public unsafe EntityStyleType EntityStyle
    {
      get
      {
        CISODimEntity.entityStyle result = Module1.eri(this.GetNative());
        GC.KeepAlive(this);
        return (EntityStyleType)result;
      }
      set
      {
        Module1.eqt(this.GetNative(), (CISODimEntity.entityStyle)value);
        GC.KeepAlive(this);
      }
    }

    public unsafe ArrowStyleType ArrowStyle
    {
      get
      {
        CISODimEntity.JTStyle result = Module1.erm(this.GetNative());
        GC.KeepAlive(this);
        return (ArrowStyleType)result;
      }
      set
      {
        Module1.ern(this.GetNative(), (CISODimEntity.JTStyle)value);
        GC.KeepAlive(this);
      }
    }

    /// <summary>
    /// Members are numbered 0 to 4, from None to FortyFiveHollow, matching CISODimEntity.JTStyle by
    /// value. ArrowStyle passes any other int through unchecked in either direction.
    /// </summary>
    public enum ArrowStyleType
    {
      None,
      SixtySolid,
      SixtyHollow,
      FortyFiveSolid,
      FortyFiveHollow
    }

    public enum EntityStyleType
    {
      None,
      SelectedArc,
      SelectedLine,
      SelectedCircle
    }
  }
}
