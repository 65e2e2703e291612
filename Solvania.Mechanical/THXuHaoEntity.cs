/*
 * Wraps a native TH_XuHaoEntity so managed code can read its vertex count, drop its last vertex,
 * and read or set its text, arrow, leader and type settings. Every member passes the pointer from
 * GetNative straight to one Module1 routine and then calls GC.KeepAlive, so the wrapper stays
 * reachable through the native call. Type maps between the managed SerialNumberType and the native
 * EnumMechXHType by integer value.
 */
using Solvania.Gscad.DatabaseServices;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
	public class THXuHaoEntity : Entity
	{
		internal THXuHaoEntity(IntPtr unmanagedPointer, bool autoDelete) : base(unmanagedPointer, autoDelete)
		{
		}

		internal unsafe TH_XuHaoEntity* GetNative()
		{
			IntPtr unmanagedObject = base.UnmanagedObject;
			try
			{
				return (TH_XuHaoEntity*)((void*)unmanagedObject);
			}
			finally
			{
				GC.KeepAlive(this);
			}
		}

		public unsafe int NumVertices
		{
			get
			{
				int count = Module1.gxg(this.GetNative());
				GC.KeepAlive(this);
				return count;
			}
		}

		/// <summary>
		/// Removes the last vertex on the native side and returns nothing. To see the new count,
		/// read NumVertices afterwards.
		/// </summary>
		public unsafe void RemoveLastVertex()
		{
			Module1.gxk(this.GetNative());
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Unlike IsRegular, this exchanges bool with Module1 directly, with no int conversion.
		/// </summary>
		public unsafe bool HasLeader
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool hasLeader = Module1.gyn(this.GetNative());
				GC.KeepAlive(this);
				return hasLeader;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.gya(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Set-only: the scale is written through Module1.gxn and cannot be read back through this
		/// class.
		/// </summary>
		public unsafe double Scale
		{
			set
			{
				Module1.gxn(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Tested with != 0, not the &gt; 0 used by most wrappers in this namespace, so a negative
		/// native value reads as true here. The setter still writes 1 or 0.
		/// </summary>
		public unsafe bool IsRegular
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool isRegular = Module1.gyb(this.GetNative()) != 0;
				GC.KeepAlive(this);
				return isRegular;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.gxo(this.GetNative(), value ? 1 : 0);
				GC.KeepAlive(this);
			}
		}

		public unsafe double TextHeight
		{
			get
			{
				double height = Module1.gyf(this.GetNative());
				GC.KeepAlive(this);
				return height;
			}
			set
			{
				Module1.gxs(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe double TextWidth
		{
			get
			{
				double width = Module1.gyg(this.GetNative());
				GC.KeepAlive(this);
				return width;
			}
			set
			{
				Module1.gxt(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe double Phi
		{
			get
			{
				double phi = Module1.gyh(this.GetNative());
				GC.KeepAlive(this);
				return phi;
			}
			set
			{
				Module1.gxu(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe double NumberTextHeight
		{
			get
			{
				double height = Module1.gyi(this.GetNative());
				GC.KeepAlive(this);
				return height;
			}
			set
			{
				Module1.gxv(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe int ArrowColor
		{
			get
			{
				int color = Module1.gyj(this.GetNative());
				GC.KeepAlive(this);
				return color;
			}
			set
			{
				Module1.gxw(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe double ArrowSize
		{
			get
			{
				double size = Module1.gyk(this.GetNative());
				GC.KeepAlive(this);
				return size;
			}
			set
			{
				Module1.gxx(this.GetNative(), value);
				GC.KeepAlive(this);
			}
		}

		public unsafe THXuHaoEntity.SerialNumberType Type
		{
			get
			{
				EnumMechXHType type = Module1.gym(this.GetNative());
				GC.KeepAlive(this);
				return (THXuHaoEntity.SerialNumberType)type;
			}
			set
			{
				Module1.gxz(this.GetNative(), (EnumMechXHType)value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Basic is -1, and the rest count up from Linear 0 to Special 7. Type casts these numbers
		/// straight to EnumMechXHType, so the member order must stay aligned with it.
		/// </summary>
		public enum SerialNumberType
		{
			Basic = -1,
			Linear,
			Rounded,
			Opening,
			TextLinear,
			TextRounded,
			Polygon,
			Custom,
			Special
		}
	}
}
