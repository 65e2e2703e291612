/*
 * Declares native entry points exported by two host plug-in modules, MxbAndXuHao.grx and
 * PLMReader.grx, so managed code can call them. Every declaration uses the cdecl calling
 * convention and marshals strings as UTF-16. Database arguments are passed as raw pointers, and
 * entity results come back as the managed Handle type.
 */
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace IxmeZo;

public static class PlatformInvoke
{
    /// <summary>
    /// Without an EntryPoint, the export name is taken from the method name, CreateXHEntity.
    /// </summary>
    [DllImport("MxbAndXuHao.grx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern Handle CreateXHEntity(int type, string content, double scale,
        Point3d startPoint, Point3d endPoint, string prefix,
        string suffix, string arrowStyle,
        double arrowSize, int arrowColorIndex, IntPtr database);

    /// <summary>
    /// A second overload under the same managed name, bound to the separately named export
    /// CreateXHEntity2 and taking all its input as one string.
    /// </summary>
    [DllImport("MxbAndXuHao.grx", EntryPoint = "CreateXHEntity2", CharSet = CharSet.Unicode,
        CallingConvention = CallingConvention.Cdecl)]
    public static extern Handle CreateXHEntity(string information, IntPtr database);

    [DllImport("MxbAndXuHao.grx", EntryPoint = "RemoveXH", CharSet = CharSet.Unicode,
        CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RemoveXHEntity(Handle handle, IntPtr database);

    [DllImport("MxbAndXuHao.grx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern int CreateXHQueryBuffer(IntPtr database);

    /// <summary>
    /// Text comes back through the caller's StringBuilder, with the size limit passed separately as
    /// maxSize.
    /// </summary>
    [DllImport("MxbAndXuHao.grx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool GetXHQueryInfo(System.Text.StringBuilder buffer, int maxSize);

    [DllImport("MxbAndXuHao.grx", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
    public static extern void ReleaseXHQueryBuffer();

    /// <summary>
    /// The PLMReader exports have snake_case names, and EntryPoint maps them to PascalCase managed
    /// names.
    /// </summary>
    [DllImport("PLMReader.grx", EntryPoint = "plm_reader_create_buffer", CharSet = CharSet.Unicode,
        CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlmReaderCreateBuffer();

    [DllImport("PLMReader.grx", EntryPoint = "plm_reader_load_data", CharSet = CharSet.Unicode,
        CallingConvention = CallingConvention.Cdecl)]
    public static extern int PlmReaderLoadData(System.Text.StringBuilder buffer, int maxSize);

    [DllImport("PLMReader.grx", EntryPoint = "plm_reader_release_buffer", CharSet = CharSet.Unicode,
        CallingConvention = CallingConvention.Cdecl)]
    public static extern void PlmReaderReleaseBuffer();
}
