// Stand-in for the host's native mechanical entity module: the TH_* entities and EnumMechXHType,
// with the Module1 and ExternMethods functions that their wrappers in Solvania.Mechanical call.
// Each entity is a struct in native memory (see NativeEntities); a getter gives back what its
// setter stored. The enums carry no names: the wrappers cast their values by number.
// The conversions are the stand-in's own plain mappings, not the host's:
//   - colours (gue, guf): a database colour is the real colour plus one, so 0 stays free for "unset";
//   - weld symbols (gxa, gwz, gwy): the 2011 numbering is the old one plus 100 for basic symbols
//     and plus 200 for auxiliary symbols.
using System;

namespace Solvania.Mechanical
{
    /// <summary>Datum symbol; THBaseDimA wraps one too and uses its last six values.</summary>
    public struct TH_DimBaseA
    {
        public double DimensionScale, Radius, TextHeight;
        public int TextColor, SymbolColor, LeaderColor, LineWidth, SymbolLineWidth, LeaderLineWidth;
        public bool IsAutoSize;
        public DimBaseType DimensionBase;
        public DimEntType DimensionEntity;
        public BaseDirect Direct;
        public int IsLeaderDimension, IsGoalDimension, BaseDimension, DimensionStartPoint;
        public double StartPointScale, DistanceFromEntity;

        public enum DimBaseType { }
        public enum DimEntType { }
        public enum BaseDirect { }
    }

    public struct TH_DimCentralHole1
    {
        public double DimensionScale;
        public int Style;
        public byte HasNationalStandardText;
    }

    public struct TH_DimChamferUA
    {
        public double DimensionScale, TextHeight;
        public int TextColor, Mode;
        public bool IsTextArrange, HasDegree;
    }

    public struct TH_DimLeaderUA
    {
        public double Scale, TextHeight;
        public int TextColor, HasToleranceNumber, HasToleranceOffset, HasFollowText;
        public TXTPOSTYPE PositionType;

        public enum TXTPOSTYPE { }
    }

    public struct TH_DimRoughA
    {
        public double DimensionScale, Radius, TextHeight, AverageRoughness, MaximumPeakHeight, TextDistance;
        public ushort SymbolColor, TextColor;
        public bool IsSameSet;
        public byte HasPrefixText;
        public PosType AttachType;
        public RoughType Rough;
        public JiaGongWenLi ProcessingTexture;
        public RoughMode LeftUpperSymbol, LeftDownSymbol;

        public enum PosType { }
        public enum RoughType { }
        public enum JiaGongWenLi { }
        public enum RoughMode { }
    }

    public struct TH_DimTaperSlope1
    {
        public double DimensionScale, TextHeight;
        public byte HasAngle, HasLeader, IsSymbolLabel, IsTaper;
        public int OrientType;
        public short TextColor;
    }

    public struct TH_DimWeld
    {
        public double DimensionScale, TextHeight;
        public int SymbolUnderBasePlate, SymbolUpperBasePlate, TextColor;
        public byte IsSiteSymbol, IsSurroundWeldSymbol, IsStaggerWeldSymbol, IsTailSymbol;
        public byte IsThreeSideWeldSymbolInArrow, IsThreeSideWeldSymbolNotInArrow;
        public BASICSYMBOL BasicSymbolInArrow, BasicSymbolNotInArrow;
        public DASHEDPOSITION DashedPosition;
        public FZFH AuxiliarySymbolInArrow, AuxiliarySymbolNotInArrow;

        public enum BASICSYMBOL { }
        public enum DASHEDPOSITION { }
        public enum FZFH { }
    }

    /// <summary>Extends TH_DimWeld, which it embeds first; its symbols follow the 2011 numbering.</summary>
    public struct TH_DimWeld2011
    {
        public TH_DimWeld Weld;
        public int CommonSymbol, BasicSymbolInArrow, BasicSymbolNotInArrow;
        public byte IsTailClosed;
    }

    public struct TH_ElevEnt
    {
        public double DimensionScale, TextHeight, SymbolHeight;
        public int TextColor, SymbolColor, Precision, Type, Direction;
        public bool IsFixedText;
    }

    public struct TH_ToleranceEnt
    {
        public double Scale;
        public byte IsNoLeader, IsCircle;
        public int CurrentEntry, ItemCount;
    }

    public enum EnumMechXHType { }

    /// <summary>Serial number; its leader vertices are x, y, z triples.</summary>
    public unsafe struct TH_XuHaoEntity
    {
        public const int MaxVertices = 16;
        public double Scale, TextHeight, TextWidth, Phi, NumberTextHeight, ArrowSize;
        public int ArrowColor, IsRegular;
        public bool HasLeader;
        public EnumMechXHType Type;
        public int NumVertices;
        public fixed double Vertices[3 * MaxVertices];

        /// <summary>The host's part: adds a vertex at the end.</summary>
        public void AddVertex(double x, double y, double z)
        {
            if (NumVertices == MaxVertices) throw new InvalidOperationException("The stand-in holds at most 16 vertices");
            Vertices[3 * NumVertices] = x;
            Vertices[3 * NumVertices + 1] = y;
            Vertices[3 * NumVertices + 2] = z;
            NumVertices++;
        }
    }

    public static unsafe partial class ExternMethods
    {
        // TH_DimBaseA (also under HC_DimBase2018)
        public static double efw(TH_DimBaseA* p) => p->Radius;
        public static void efx(TH_DimBaseA* p, double v) => p->Radius = v;
        public static double egc(TH_DimBaseA* p) => p->TextHeight;
        public static void egd(TH_DimBaseA* p, double v) => p->TextHeight = v;
        public static void eha(TH_DimBaseA* p, double v) => p->DimensionScale = v;
        public static int ege(TH_DimBaseA* p) => p->TextColor;
        public static void egf(TH_DimBaseA* p, int v) => p->TextColor = v;
        public static int egg(TH_DimBaseA* p) => p->SymbolColor;
        public static void egh(TH_DimBaseA* p, int v) => p->SymbolColor = v;
        public static int egi(TH_DimBaseA* p) => p->LeaderColor;
        public static void egj(TH_DimBaseA* p, int v) => p->LeaderColor = v;
        public static int egk(TH_DimBaseA* p) => p->LineWidth;
        public static void egl(TH_DimBaseA* p, int v) => p->LineWidth = v;
        public static int egm(TH_DimBaseA* p) => p->SymbolLineWidth;
        public static void egn(TH_DimBaseA* p, int v) => p->SymbolLineWidth = v;
        public static int ego(TH_DimBaseA* p) => p->LeaderLineWidth;
        public static void egp(TH_DimBaseA* p, int v) => p->LeaderLineWidth = v;
        public static bool egy(TH_DimBaseA* p) => p->IsAutoSize;
        public static void egz(TH_DimBaseA* p, bool v) => p->IsAutoSize = v;
        public static TH_DimBaseA.DimBaseType egq(TH_DimBaseA* p) => p->DimensionBase;
        public static void egr(TH_DimBaseA* p, TH_DimBaseA.DimBaseType v) => p->DimensionBase = v;
        public static TH_DimBaseA.DimEntType egs(TH_DimBaseA* p) => p->DimensionEntity;
        public static void egt(TH_DimBaseA* p, TH_DimBaseA.DimEntType v) => p->DimensionEntity = v;
        public static TH_DimBaseA.BaseDirect egu(TH_DimBaseA* p) => p->Direct;
        public static void egv(TH_DimBaseA* p, TH_DimBaseA.BaseDirect v) => p->Direct = v;
        public static void gyo(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimBaseA), typeof(HC_DimBase2018));

        // The entry points THBaseDimA's *Native members bind to (the names are the stand-in's own).
        public static int IsLeaderDimension(TH_DimBaseA* p) => p->IsLeaderDimension;
        public static void SetLeaderDimension(TH_DimBaseA* p, int v) => p->IsLeaderDimension = v;
        public static int IsGoalDimension(TH_DimBaseA* p) => p->IsGoalDimension;
        public static void SetGoalDimension(TH_DimBaseA* p, int v) => p->IsGoalDimension = v;
        public static int GetBaseDimension(TH_DimBaseA* p) => p->BaseDimension;
        public static void SetBaseDimension(TH_DimBaseA* p, int v) => p->BaseDimension = v;
        public static int GetDimensionStartPoint(TH_DimBaseA* p) => p->DimensionStartPoint;
        public static void SetDimensionStartPoint(TH_DimBaseA* p, int v) => p->DimensionStartPoint = v;
        public static double GetStartPointScale(TH_DimBaseA* p) => p->StartPointScale;
        public static double GetDistanceFromEntity(TH_DimBaseA* p) => p->DistanceFromEntity;
    }

    public static unsafe partial class Module1
    {
        // TH_DimCentralHole1
        public static void fad(TH_DimCentralHole1* p, double v) => p->DimensionScale = v;
        public static int ezp(TH_DimCentralHole1* p) => p->Style;
        public static void ezw(TH_DimCentralHole1* p, int v) => p->Style = v;
        public static byte ezq(TH_DimCentralHole1* p) => p->HasNationalStandardText;
        public static void ezx(TH_DimCentralHole1* p, int v) => p->HasNationalStandardText = (byte)v;
        public static void gvs(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimCentralHole1));

        // TH_DimChamferUA
        public static double esd(TH_DimChamferUA* p) => p->TextHeight;
        public static void esg(TH_DimChamferUA* p, double v) => p->TextHeight = v;
        public static void ets(TH_DimChamferUA* p, double v) => p->DimensionScale = v;
        public static int ese(TH_DimChamferUA* p) => p->TextColor;
        public static void esf(TH_DimChamferUA* p, int v) => p->TextColor = v;
        public static int esh(TH_DimChamferUA* p) => p->Mode;
        public static void esi(TH_DimChamferUA* p, int v) => p->Mode = v;
        public static bool esr(TH_DimChamferUA* p) => p->IsTextArrange;
        public static void ess(TH_DimChamferUA* p, bool v) => p->IsTextArrange = v;
        public static bool etp(TH_DimChamferUA* p) => p->HasDegree;
        public static void etq(TH_DimChamferUA* p, bool v) => p->HasDegree = v;
        public static void gvt(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimChamferUA));

        // TH_DimLeaderUA
        public static double gwa(TH_DimLeaderUA* p) => p->TextHeight;
        public static int gvy(TH_DimLeaderUA* p) => p->TextColor;
        public static int euq(TH_DimLeaderUA* p) => p->HasToleranceNumber;
        public static void eur(TH_DimLeaderUA* p, int v) => p->HasToleranceNumber = v;
        public static int eus(TH_DimLeaderUA* p) => p->HasToleranceOffset;
        public static void eut(TH_DimLeaderUA* p, int v) => p->HasToleranceOffset = v;
        public static int euu(TH_DimLeaderUA* p) => p->HasFollowText;
        public static void euv(TH_DimLeaderUA* p, int v) => p->HasFollowText = v;
        public static TH_DimLeaderUA.TXTPOSTYPE euo(TH_DimLeaderUA* p) => p->PositionType;
        public static void eup(TH_DimLeaderUA* p, TH_DimLeaderUA.TXTPOSTYPE v) => p->PositionType = v;
        public static void gvw(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimLeaderUA));

        // TH_DimRoughA
        public static double ewf(TH_DimRoughA* p) => p->Radius;
        public static void ewg(TH_DimRoughA* p, double v) => p->Radius = v;
        public static double exk(TH_DimRoughA* p) => p->TextHeight;
        public static void exj(TH_DimRoughA* p, double v) => p->TextHeight = v;
        public static double exm(TH_DimRoughA* p) => p->AverageRoughness;
        public static void exl(TH_DimRoughA* p, double v) => p->AverageRoughness = v;
        public static double exo(TH_DimRoughA* p) => p->MaximumPeakHeight;
        public static void exn(TH_DimRoughA* p, double v) => p->MaximumPeakHeight = v;
        public static double exu(TH_DimRoughA* p) => p->TextDistance;
        public static void ext(TH_DimRoughA* p, double v) => p->TextDistance = v;
        public static void gwg(TH_DimRoughA* p, double v) => p->DimensionScale = v;
        public static void gwf(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimRoughA));
        public static ushort exq(TH_DimRoughA* p) => p->SymbolColor;
        public static void exp(TH_DimRoughA* p, ushort v) => p->SymbolColor = v;
        public static ushort exs(TH_DimRoughA* p) => p->TextColor;
        public static void exr(TH_DimRoughA* p, ushort v) => p->TextColor = v;
        public static bool ewr(TH_DimRoughA* p) => p->IsSameSet;
        public static void ews(TH_DimRoughA* p, bool v) => p->IsSameSet = v;
        public static byte ewt(TH_DimRoughA* p) => p->HasPrefixText;
        public static TH_DimRoughA.PosType ewh(TH_DimRoughA* p) => p->AttachType;
        public static TH_DimRoughA.RoughType ewj(TH_DimRoughA* p) => p->Rough;
        public static TH_DimRoughA.JiaGongWenLi ewp(TH_DimRoughA* p) => p->ProcessingTexture;
        public static TH_DimRoughA.RoughMode ewl(TH_DimRoughA* p) => p->LeftUpperSymbol;
        public static TH_DimRoughA.RoughMode ewn(TH_DimRoughA* p) => p->LeftDownSymbol;

        // TH_DimTaperSlope1
        public static double gwl(TH_DimTaperSlope1* p) => p->TextHeight;
        public static void gwm(TH_DimTaperSlope1* p, double v) => p->TextHeight = v;
        public static void gwk(TH_DimTaperSlope1* p, double v) => p->DimensionScale = v;
        public static void gwh(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimTaperSlope1));
        public static byte eyo(TH_DimTaperSlope1* p) => p->HasAngle;
        public static void ezb(TH_DimTaperSlope1* p, bool v) => p->HasAngle = (byte)(v ? 1 : 0);
        public static byte eyp(TH_DimTaperSlope1* p) => p->HasLeader;
        public static void eza(TH_DimTaperSlope1* p, bool v) => p->HasLeader = (byte)(v ? 1 : 0);
        public static byte eyq(TH_DimTaperSlope1* p) => p->IsSymbolLabel;
        public static void ezc(TH_DimTaperSlope1* p, bool v) => p->IsSymbolLabel = (byte)(v ? 1 : 0);
        public static byte eym(TH_DimTaperSlope1* p) => p->IsTaper;
        public static void eyz(TH_DimTaperSlope1* p, bool v) => p->IsTaper = (byte)(v ? 1 : 0);
        public static int eyn(TH_DimTaperSlope1* p) => p->OrientType;
        public static void eyy(TH_DimTaperSlope1* p, int v) => p->OrientType = v;
        public static short gwi(TH_DimTaperSlope1* p) => p->TextColor;
        public static void gwj(TH_DimTaperSlope1* p, short v) => p->TextColor = v;

        // TH_DimWeld (also under TH_DimWeld2011)
        public static void fcf(TH_DimWeld* p, double v) => p->DimensionScale = v;
        public static double gwt(TH_DimWeld* p) => p->TextHeight;
        public static void gwu(TH_DimWeld* p, double v) => p->TextHeight = v;
        public static int far(TH_DimWeld* p) => p->SymbolUnderBasePlate;
        public static int fas(TH_DimWeld* p) => p->SymbolUpperBasePlate;
        public static int gwr(TH_DimWeld* p) => p->TextColor;
        public static void gws(TH_DimWeld* p, int v) => p->TextColor = v;
        public static byte faj(TH_DimWeld* p) => p->IsSiteSymbol;
        public static void fbh(TH_DimWeld* p, int v) => p->IsSiteSymbol = (byte)v;
        public static byte fak(TH_DimWeld* p) => p->IsSurroundWeldSymbol;
        public static void fbi(TH_DimWeld* p, int v) => p->IsSurroundWeldSymbol = (byte)v;
        public static byte fal(TH_DimWeld* p) => p->IsStaggerWeldSymbol;
        public static void fbj(TH_DimWeld* p, int v) => p->IsStaggerWeldSymbol = (byte)v;
        public static byte fam(TH_DimWeld* p) => p->IsTailSymbol;
        public static void fbk(TH_DimWeld* p, int v) => p->IsTailSymbol = (byte)v;
        public static byte fap(TH_DimWeld* p) => p->IsThreeSideWeldSymbolInArrow;
        public static void fbn(TH_DimWeld* p, int v) => p->IsThreeSideWeldSymbolInArrow = (byte)v;
        public static byte faq(TH_DimWeld* p) => p->IsThreeSideWeldSymbolNotInArrow;
        public static void fbo(TH_DimWeld* p, int v) => p->IsThreeSideWeldSymbolNotInArrow = (byte)v;
        public static TH_DimWeld.BASICSYMBOL fan(TH_DimWeld* p) => p->BasicSymbolInArrow;
        public static void fbl(TH_DimWeld* p, TH_DimWeld.BASICSYMBOL v) => p->BasicSymbolInArrow = v;
        public static TH_DimWeld.BASICSYMBOL fao(TH_DimWeld* p) => p->BasicSymbolNotInArrow;
        public static void fbm(TH_DimWeld* p, TH_DimWeld.BASICSYMBOL v) => p->BasicSymbolNotInArrow = v;
        public static TH_DimWeld.DASHEDPOSITION fai(TH_DimWeld* p) => p->DashedPosition;
        public static void fbg(TH_DimWeld* p, TH_DimWeld.DASHEDPOSITION v) => p->DashedPosition = v;
        public static TH_DimWeld.FZFH fat(TH_DimWeld* p) => p->AuxiliarySymbolInArrow;
        public static void fbr(TH_DimWeld* p, TH_DimWeld.FZFH v) => p->AuxiliarySymbolInArrow = v;
        public static TH_DimWeld.FZFH fau(TH_DimWeld* p) => p->AuxiliarySymbolNotInArrow;
        public static void fbs(TH_DimWeld* p, TH_DimWeld.FZFH v) => p->AuxiliarySymbolNotInArrow = v;
        public static void gwq(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_DimWeld), typeof(TH_DimWeld2011));

        // TH_DimWeld2011
        public static int fcs(TH_DimWeld2011* p) => p->CommonSymbol;
        public static void fcj(TH_DimWeld2011* p, int v) => p->CommonSymbol = v;
        public static int fct(TH_DimWeld2011* p) => p->BasicSymbolInArrow;
        public static void fck(TH_DimWeld2011* p, int v) => p->BasicSymbolInArrow = v;
        public static int fcu(TH_DimWeld2011* p) => p->BasicSymbolNotInArrow;
        public static void fcl(TH_DimWeld2011* p, int v) => p->BasicSymbolNotInArrow = v;
        public static byte fcv(TH_DimWeld2011* p) => p->IsTailClosed;
        public static void fcm(TH_DimWeld2011* p, int v) => p->IsTailClosed = (byte)v;
        public static TH_DimWeld.BASICSYMBOL gxa(TH_DimWeld.BASICSYMBOL newSymbol) => newSymbol - 100;
        public static TH_DimWeld.BASICSYMBOL gwz(TH_DimWeld.BASICSYMBOL oldSymbol) => oldSymbol + 100;
        public static int gwy(TH_DimWeld.FZFH oldSymbol) => (int)oldSymbol + 200;

        // TH_ElevEnt
        public static double fdj(TH_ElevEnt* p) => p->TextHeight;
        public static void fdi(TH_ElevEnt* p, double v) => p->TextHeight = v;
        public static double fdl(TH_ElevEnt* p) => p->SymbolHeight;
        public static void fdk(TH_ElevEnt* p, double v) => p->SymbolHeight = v;
        public static void fea(TH_ElevEnt* p, double v) => p->DimensionScale = v;
        public static int fdn(TH_ElevEnt* p) => p->TextColor;
        public static void fdm(TH_ElevEnt* p, int v) => p->TextColor = v;
        public static int fdp(TH_ElevEnt* p) => p->SymbolColor;
        public static void fdo(TH_ElevEnt* p, int v) => p->SymbolColor = v;
        public static int fdr(TH_ElevEnt* p) => p->Precision;
        public static void fdq(TH_ElevEnt* p, int v) => p->Precision = v;
        public static int fdu(TH_ElevEnt* p) => p->Type;
        public static void fdt(TH_ElevEnt* p, int v) => p->Type = v;
        public static void fds(TH_ElevEnt* p, int v) => p->Direction = v;
        public static bool fdw(TH_ElevEnt* p) => p->IsFixedText;
        public static void fdv(TH_ElevEnt* p, int v) => p->IsFixedText = v != 0;
        public static void gxd(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_ElevEnt));
        public static int gue(int dataColor) => dataColor - 1;
        public static int guf(int realColor) => realColor + 1;

        // TH_ToleranceEnt
        public static byte elx(TH_ToleranceEnt* p) => p->IsNoLeader;
        public static void gxf(TH_ToleranceEnt* p, int v) => p->IsNoLeader = (byte)v;
        public static byte elw(TH_ToleranceEnt* p) => p->IsCircle;
        public static void emf(TH_ToleranceEnt* p, int v) => p->IsCircle = (byte)v;
        public static int emi(TH_ToleranceEnt* p) => p->CurrentEntry;
        public static int elv(TH_ToleranceEnt* p) => p->ItemCount;
        public static void eme(TH_ToleranceEnt* p, int v) => p->ItemCount = v;
        public static void gxe(double scale) => NativeEntities.ScaleAll(scale, typeof(TH_ToleranceEnt));

        // TH_XuHaoEntity
        public static int gxg(TH_XuHaoEntity* p) => p->NumVertices;
        public static void gxk(TH_XuHaoEntity* p) { if (p->NumVertices > 0) p->NumVertices--; }
        public static bool gyn(TH_XuHaoEntity* p) => p->HasLeader;
        public static void gya(TH_XuHaoEntity* p, bool v) => p->HasLeader = v;
        public static void gxn(TH_XuHaoEntity* p, double v) => p->Scale = v;
        public static int gyb(TH_XuHaoEntity* p) => p->IsRegular;
        public static void gxo(TH_XuHaoEntity* p, int v) => p->IsRegular = v;
        public static double gyf(TH_XuHaoEntity* p) => p->TextHeight;
        public static void gxs(TH_XuHaoEntity* p, double v) => p->TextHeight = v;
        public static double gyg(TH_XuHaoEntity* p) => p->TextWidth;
        public static void gxt(TH_XuHaoEntity* p, double v) => p->TextWidth = v;
        public static double gyh(TH_XuHaoEntity* p) => p->Phi;
        public static void gxu(TH_XuHaoEntity* p, double v) => p->Phi = v;
        public static double gyi(TH_XuHaoEntity* p) => p->NumberTextHeight;
        public static void gxv(TH_XuHaoEntity* p, double v) => p->NumberTextHeight = v;
        public static int gyj(TH_XuHaoEntity* p) => p->ArrowColor;
        public static void gxw(TH_XuHaoEntity* p, int v) => p->ArrowColor = v;
        public static double gyk(TH_XuHaoEntity* p) => p->ArrowSize;
        public static void gxx(TH_XuHaoEntity* p, double v) => p->ArrowSize = v;
        public static EnumMechXHType gym(TH_XuHaoEntity* p) => p->Type;
        public static void gxz(TH_XuHaoEntity* p, EnumMechXHType v) => p->Type = v;
    }
}
