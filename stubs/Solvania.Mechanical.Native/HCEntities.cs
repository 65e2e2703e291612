// Stand-in for the host's native mechanical entity module: the HC_* entities and CISODimEntity, with
// the Module1 and ExternMethods functions that their wrappers in Solvania.Mechanical call. Each
// entity is a struct in native memory (see NativeEntities); a getter gives back what its setter
// stored. The nested enums carry no names: the wrappers cast their values by number.
using System;

namespace Solvania.Mechanical
{
    /// <summary>Extends TH_DimBaseA, which it embeds first; it adds nothing the wrappers use.</summary>
    public struct HC_DimBase2018
    {
        public TH_DimBaseA Base;
    }

    public struct HC_DimRotate
    {
        public double Scale, ArrowRadius, TextHeight;
        public int TextColor, SymbolColor;
    }

    public struct HC_DimRough
    {
        public double DimensionScale, Radius, TextHeight, SymbolHeight, SymbolTotalHeight, LeaderHeadSize;
        public bool IsSameSet;
        public RoughType Rough;
        public JiaGongWenLi ProcessingTexture;
        public PosType AttachType;
        public int LeaderColor, TextColor, SymbolColor;

        public enum RoughType { }
        public enum JiaGongWenLi { }
        public enum PosType { }
    }

    public struct HC_DimScrewThread
    {
        public double Radius, DimensionScale;
        public eEntityStyle EntityStyle;
        public ThreadData Thread;

        public enum eEntityStyle { }

        /// <summary>The thread values, which Module1.elc gives for the entity (the name is the stand-in's own).</summary>
        public struct ThreadData
        {
            public int ScrewStyle, ScrewInternalThread, ScrewExternalThread, ScrewLength, TextColor, LeaderColor;
            public int HasScrewLead, HasScrewDirection, HasScrewDistance, HasScrewInternalThread, HasScrewExternalThread, HasScrewLength, IsAligned;
            public double ScrewSize, ScrewLead, ScrewDistance, TextHeight, TextLine, TextToDimensionLine, OutDimensionLine, ArrowSize;
        }
    }

    public struct HC_ToleranceEnt2018
    {
        public double Scale;
        public int IsNoLeader, IsCircle, IsAllOver, CurrentEntry, ItemCount;
    }

    public struct CISODimEntity
    {
        public double Radius, StartAngle, EndAngle, Scale;
        public int JigStep, NoDrawEntity, HasDrawText, IsAttached;
        public entityStyle EntityStyle;
        public JTStyle ArrowStyle;

        public enum entityStyle { }
        public enum JTStyle { }
    }

    public static unsafe partial class ExternMethods
    {
        // HC_DimRotate
        public static double gom(HC_DimRotate* p) => p->ArrowRadius;
        public static void gon(HC_DimRotate* p, double v) => p->ArrowRadius = v;
        public static double gok(HC_DimRotate* p) => p->TextHeight;
        public static void gol(HC_DimRotate* p, double v) => p->TextHeight = v;
        public static int gof(HC_DimRotate* p) => p->TextColor;
        public static void gog(HC_DimRotate* p, int v) => p->TextColor = v;
        public static int god(HC_DimRotate* p) => p->SymbolColor;
        public static void goe(HC_DimRotate* p, int v) => p->SymbolColor = v;
        public static void goa(HC_DimRotate* p, double v) => p->Scale = v;

        // HC_DimRough
        public static double gpu(HC_DimRough* p) => p->Radius;
        public static void gpt(HC_DimRough* p, double v) => p->Radius = v;
        public static double gpq(HC_DimRough* p) => p->TextHeight;
        public static void gpp(HC_DimRough* p, double v) => p->TextHeight = v;
        public static double gpo(HC_DimRough* p) => p->SymbolHeight;
        public static void gpn(HC_DimRough* p, double v) => p->SymbolHeight = v;
        public static double gpm(HC_DimRough* p) => p->SymbolTotalHeight;
        public static void gpl(HC_DimRough* p, double v) => p->SymbolTotalHeight = v;
        public static bool gpk(HC_DimRough* p) => p->IsSameSet;
        public static void gpj(HC_DimRough* p, bool v) => p->IsSameSet = v;
        public static HC_DimRough.RoughType gpi(HC_DimRough* p) => p->Rough;
        public static void gph(HC_DimRough* p, HC_DimRough.RoughType v) => p->Rough = v;
        public static HC_DimRough.JiaGongWenLi gpg(HC_DimRough* p) => p->ProcessingTexture;
        public static void gpf(HC_DimRough* p, HC_DimRough.JiaGongWenLi v) => p->ProcessingTexture = v;
        public static HC_DimRough.PosType gpe(HC_DimRough* p) => p->AttachType;
        public static void gpd(HC_DimRough* p, HC_DimRough.PosType v) => p->AttachType = v;
        public static double gpa(HC_DimRough* p) => p->LeaderHeadSize;
        public static void goz(HC_DimRough* p, double v) => p->LeaderHeadSize = v;
        public static int goy(HC_DimRough* p) => p->LeaderColor;
        public static void gox(HC_DimRough* p, int v) => p->LeaderColor = v;
        public static int gow(HC_DimRough* p) => p->TextColor;
        public static void gov(HC_DimRough* p, int v) => p->TextColor = v;
        public static int gou(HC_DimRough* p) => p->SymbolColor;
        public static void got(HC_DimRough* p, int v) => p->SymbolColor = v;
        public static double gor(HC_DimRough* p) => p->DimensionScale;
        public static void gos(HC_DimRough* p, double v) => p->DimensionScale = v;
        public static void grd(double scale) => NativeEntities.ScaleAll(scale, typeof(HC_DimRough));
    }

    public static unsafe partial class Module1
    {
        // HC_DimScrewThread: Radius, DimensionScale and EntityStyle on the entity, the rest on the
        // thread values that elc gives.
        public static void elf(HC_DimScrewThread* p, double v) => p->Radius = v;
        public static void elk(HC_DimScrewThread* p, double v) => p->DimensionScale = v;
        public static HC_DimScrewThread.eEntityStyle eld(HC_DimScrewThread* p) => p->EntityStyle;
        public static void elj(HC_DimScrewThread* p, HC_DimScrewThread.eEntityStyle v) => p->EntityStyle = v;
        public static HC_DimScrewThread.ThreadData* elc(HC_DimScrewThread* p) => &p->Thread;
        public static int gtb(HC_DimScrewThread.ThreadData* t) => t->ScrewStyle;
        public static void gtc(HC_DimScrewThread.ThreadData* t, int v) => t->ScrewStyle = v;
        public static int gsz(HC_DimScrewThread.ThreadData* t) => t->ScrewInternalThread;
        public static void gta(HC_DimScrewThread.ThreadData* t, int v) => t->ScrewInternalThread = v;
        public static int gsx(HC_DimScrewThread.ThreadData* t) => t->ScrewExternalThread;
        public static void gsy(HC_DimScrewThread.ThreadData* t, int v) => t->ScrewExternalThread = v;
        public static int gsv(HC_DimScrewThread.ThreadData* t) => t->ScrewLength;
        public static void gsw(HC_DimScrewThread.ThreadData* t, int v) => t->ScrewLength = v;
        public static int gst(HC_DimScrewThread.ThreadData* t) => t->TextColor;
        public static void gsu(HC_DimScrewThread.ThreadData* t, int v) => t->TextColor = v;
        public static int gsr(HC_DimScrewThread.ThreadData* t) => t->LeaderColor;
        public static void gss(HC_DimScrewThread.ThreadData* t, int v) => t->LeaderColor = v;
        public static int gsp(HC_DimScrewThread.ThreadData* t) => t->HasScrewLead;
        public static void gsq(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewLead = v;
        public static int gsn(HC_DimScrewThread.ThreadData* t) => t->HasScrewDirection;
        public static void gso(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewDirection = v;
        public static int gsl(HC_DimScrewThread.ThreadData* t) => t->HasScrewDistance;
        public static void gsm(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewDistance = v;
        public static int gsj(HC_DimScrewThread.ThreadData* t) => t->HasScrewInternalThread;
        public static void gsk(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewInternalThread = v;
        public static int gsh(HC_DimScrewThread.ThreadData* t) => t->HasScrewExternalThread;
        public static void gsi(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewExternalThread = v;
        public static int gsf(HC_DimScrewThread.ThreadData* t) => t->HasScrewLength;
        public static void gsg(HC_DimScrewThread.ThreadData* t, int v) => t->HasScrewLength = v;
        public static int gsd(HC_DimScrewThread.ThreadData* t) => t->IsAligned;
        public static void gse(HC_DimScrewThread.ThreadData* t, int v) => t->IsAligned = v;
        public static double gsb(HC_DimScrewThread.ThreadData* t) => t->ScrewSize;
        public static void gsc(HC_DimScrewThread.ThreadData* t, double v) => t->ScrewSize = v;
        public static double grz(HC_DimScrewThread.ThreadData* t) => t->ScrewLead;
        public static void gsa(HC_DimScrewThread.ThreadData* t, double v) => t->ScrewLead = v;
        public static double grx(HC_DimScrewThread.ThreadData* t) => t->ScrewDistance;
        public static double grv(HC_DimScrewThread.ThreadData* t) => t->TextHeight;
        public static void grw(HC_DimScrewThread.ThreadData* t, double v) => t->TextHeight = v;
        public static double grt(HC_DimScrewThread.ThreadData* t) => t->TextLine;
        public static void gru(HC_DimScrewThread.ThreadData* t, double v) => t->TextLine = v;
        public static double grr(HC_DimScrewThread.ThreadData* t) => t->TextToDimensionLine;
        public static void grs(HC_DimScrewThread.ThreadData* t, double v) => t->TextToDimensionLine = v;
        public static double grp(HC_DimScrewThread.ThreadData* t) => t->OutDimensionLine;
        public static void grq(HC_DimScrewThread.ThreadData* t, double v) => t->OutDimensionLine = v;
        public static double grn(HC_DimScrewThread.ThreadData* t) => t->ArrowSize;
        public static void gro(HC_DimScrewThread.ThreadData* t, double v) => t->ArrowSize = v;

        // HC_ToleranceEnt2018
        public static int enz(HC_ToleranceEnt2018* p) => p->IsNoLeader;
        public static void eok(HC_ToleranceEnt2018* p, int v) => p->IsNoLeader = v;
        public static int enx(HC_ToleranceEnt2018* p) => p->IsCircle;
        public static void eoi(HC_ToleranceEnt2018* p, int v) => p->IsCircle = v;
        public static int eny(HC_ToleranceEnt2018* p) => p->IsAllOver;
        public static void eoj(HC_ToleranceEnt2018* p, int v) => p->IsAllOver = v;
        public static int eoa(HC_ToleranceEnt2018* p) => p->CurrentEntry;
        public static int enw(HC_ToleranceEnt2018* p) => p->ItemCount;
        public static void eoh(HC_ToleranceEnt2018* p, int v) => p->ItemCount = v;
        public static void gtg(double scale) => NativeEntities.ScaleAll(scale, typeof(HC_ToleranceEnt2018));

        // CISODimEntity
        public static void eqz(CISODimEntity* p, double v) => p->Radius = v;
        public static void erj(CISODimEntity* p, double v) => p->StartAngle = v;
        public static void erk(CISODimEntity* p, double v) => p->EndAngle = v;
        public static void erl(CISODimEntity* p, double v) => p->Scale = v;
        public static void eqw(CISODimEntity* p, int v) => p->JigStep = v;
        public static int erh(CISODimEntity* p) => p->NoDrawEntity;
        public static void era(CISODimEntity* p, int v) => p->NoDrawEntity = v;
        public static void eqx(CISODimEntity* p, int v) => p->HasDrawText = v;
        public static int ere(CISODimEntity* p) => p->IsAttached;
        public static void erf(CISODimEntity* p, int v) => p->IsAttached = v;
        public static CISODimEntity.entityStyle eri(CISODimEntity* p) => p->EntityStyle;
        public static void eqt(CISODimEntity* p, CISODimEntity.entityStyle v) => p->EntityStyle = v;
        public static CISODimEntity.JTStyle erm(CISODimEntity* p) => p->ArrowStyle;
        public static void ern(CISODimEntity* p, CISODimEntity.JTStyle v) => p->ArrowStyle = v;
    }
}
