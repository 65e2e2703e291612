/*
 * Declares internal value types that carry the NativeCppClass marker and whose memory footprint is
 * fixed by the Size in StructLayout rather than by their fields. Each type declares exactly one
 * private 8-byte field, an Int64 or a double, and sequential layout places it at offset zero. The
 * runtime pads every value out to its stated Size, which here runs from 8 to 128 bytes. The types
 * have no methods and share no state, so no call order applies. Their worth lies in how many bytes
 * a value occupies when it is stored, copied or passed.
 */
using System;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using GCRX;

    /// <summary>
    /// Size 16 against a single 8-byte field means the runtime adds 8 bytes of padding after
    /// _dummy. An array of this type therefore steps 16 bytes per element, and a default value is
    /// 16 zero bytes. Changing the Size changes every copy and every offset computed from it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct NativeHandleBlock
    {
        /// <summary>
        /// This is the only named member, so code can reach only the first 8 bytes by name and must
        /// move the rest as part of the whole value. Both field and padding are plain bytes with no
        /// object references, so the struct is blittable. When it is handed to unmanaged code, the
        /// bytes are copied as they are, with no conversion.
        /// </summary>
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct NativeReferenceBlock
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct NativeStorageBlock
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// Here the Size of 8 equals the field's own width, so there is no padding. A value is exactly
    /// the one Int64, and sizeof reports 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbObjectReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbOle2Frame
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbOleFrame
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbOrdinateDimension
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbParentTransformOfChildPE
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 32 equals four 8-byte slots. _dummy fills the first slot and the other 24 bytes
    /// are padding that travels with every copy.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct GcDbPathRef
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPlaceHolder
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPlotSettings
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPoint
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPolyFaceMesh
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPolyFaceMeshVertex
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPolygonMesh
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPolygonMeshVertex
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbPolyline
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbProxyEntity
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbProxyObject
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRadialDimension
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRadialDimensionLarge
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// At 24 bytes, the Int64 covers the first third. The remaining 16 bytes exist only because of
    /// the Size setting.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbRasterImage
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbRasterImageDef
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbRasterImageDefFileAccessReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbRasterImageDefReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbRasterImageDefTransReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbRasterVariables
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRay
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRegAppTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRegAppTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRegAppTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRegion
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbRotatedDimension
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSequenceEnd
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbShape
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbSkyBackground
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// An 8-byte type with no padding, sized the same as GcDbSoftPointerId below. Shrinking either
    /// one below 8 would have no effect, because the runtime never lays a type out smaller than its
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbSoftOwnershipId
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbSoftPointerId
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSolid
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbSolidBackground
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbSortentsTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSpatialFilter
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSpatialIndex
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSpline
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 40 is five 8-byte slots. This is the only 40-byte type in the file, sitting
    /// between the 32-byte and 48-byte groups.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    [NativeCppClass]
    internal struct GcDbSubentGeometry
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbSubentId
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// At 48 bytes, this value is six slots wide. That is twice the 24-byte footprint of
    /// GcDbSubentId just above, so a copy of one moves twice the memory of the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [NativeCppClass]
    internal struct GcDbSubentRef
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbSummaryInfoReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSurface
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSymbolTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSymbolTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbSymbolTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct NativeSymbolBlock
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTableStyle
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbText
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTextStyleTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTextStyleTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTextStyleTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbTrace
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbTransactionManager
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbUCSTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbUCSTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbUCSTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct GcDbVectorRef
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbVertex
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 96 gives twelve 8-byte slots, eleven of them padding. Among the Int64-based types
    /// here, only GcDbXrefGraphNode is larger.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 96)]
    [NativeCppClass]
    internal struct GcDbVertexRef
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewport
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewportTable
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewportTableIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbViewportTableRecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcDbWblockCloneFiler
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcDbXObject
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbXline
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbXrecord
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbXrecordIterator
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 48, like GcDbSubentRef. The 40 bytes after _dummy are zero in a default value and
    /// are copied whole on assignment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [NativeCppClass]
    internal struct GcDbXrefGraph
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// At 128 bytes, this ties with GcGeMatrix3d as the largest footprint in the file. That is
    /// sixteen 8-byte slots, and a local of this type reserves all 128 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [NativeCppClass]
    internal struct GcDbXrefGraphNode
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcDbXrefObjectId
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommand
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommandEventArgs
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommandIterator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommandReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommandStack
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdCommandStackReactor
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 32 with an Int64 field, matching GcDbPathRef and GcDbVectorRef in width. The same
    /// field with a different Size still yields a different memory footprint.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct GcEdCommandStruc
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdInputContextReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdInputPoint
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcEdInputPointFilter
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdInputPointFilterResult
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdInputPointManager
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcEdInputPointMonitor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdInputPointMonitorResult
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcEdJig
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdSSGetFilter
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdSelectionSetService
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcEdServices
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEdUIContext
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 72 is nine 8-byte slots. It is the largest of the Size values in the
    /// editor-related group around it, most of which are 8 or 16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    [NativeCppClass]
    internal struct GcEdXrefFileLock
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcEditor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcEditorReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcFdFieldEngine
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcFdFieldEvaluator
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcFdFieldEvaluatorLoader
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcFdFieldReactor
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcFdFieldResult
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcFdFieldValue
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGeCurve3d
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGeEntity2d
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGeEntity3d
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcGeFiler
    {
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct GcGeKnotVector
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// UnsafeValueType flags the type to the runtime as holding an unmanaged buffer. That can lead
    /// the JIT to add stack overrun checks around locals of this type. The Size of 72 is nine
    /// doubles' width, with only the first declared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct GcGeMatrix2d
    {
        /// <summary>
        /// The field is a double rather than an Int64. Both are 8 bytes with 8-byte alignment, so
        /// the layout and the 72-byte total are the same either way.
        /// </summary>
        private double _dummy;
    }

    /// <summary>
    /// The Size of 128 equals sixteen doubles' width. It carries the same UnsafeValueType flag as
    /// GcGeMatrix2d, so both value types get the same runtime treatment despite differing sizes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 128)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct GcGeMatrix3d
    {
        private double _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGePlane
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// A Size of 16 with a double field is two doubles' width. The second 8 bytes are padding, with
    /// no named member.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGePoint2d
    {
        private double _dummy;
    }

    /// <summary>
    /// A Size of 24 is three doubles' width. The same Size is used by GcGeVector3d and GcGeScale3d,
    /// so the three types occupy identical memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcGePoint3d
    {
        private double _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGeScale2d
    {
        private double _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcGeScale3d
    {
        private double _dummy;
    }

    /// <summary>
    /// The third type with UnsafeValueType, and the only one of the three whose field is an Int64.
    /// Its Size of 48 gives six 8-byte slots.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct GcGeTol
    {
        /// <summary>
        /// The field's type does not affect the 48-byte total. Only alignment could, and Int64 and
        /// double share 8-byte alignment.
        /// </summary>
        private Int64 _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct GcGeVector2d
    {
        private double _dummy;
    }

    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcGeVector3d
    {
        private double _dummy;
    }

    /// <summary>
    /// A Size of 24 with a double field gives three 8-byte slots. This matches the byte width of
    /// GcGePoint3d.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct GcGiColorRGB
    {
        private double _dummy;
    }

    /// <summary>
    /// A Size of 32, four doubles' width. That is one 8-byte slot more than GcGiColorRGB just
    /// above.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    internal struct GcGiColorRGBA
    {
        private double _dummy;
    }

    /// <summary>
    /// Size 8 with an Int64 means no padding. A value is exactly one 64-bit field wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcGiCommonDraw
    {
        private Int64 _dummy;
    }

    /// <summary>
    /// Like GcGiCommonDraw, this is an unpadded 8-byte type. Copying it moves a single 64-bit
    /// value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct GcGiContext
    {
        private Int64 _dummy;
    }
