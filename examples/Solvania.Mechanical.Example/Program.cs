/*
 * New hands out native pointers and keeps each in Natives. Main seeds fields through them, builds
 * each wrapper with an object initializer, and passes it to Show together with a dereferenced copy
 * of its entity. Show reads getter properties from the wrapper and write-only ones from that copy
 * through NativeField. The pointers are read again after the SetAllScale calls and freed only at
 * the very end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solvania.Mechanical;

// Does the host's part: allocates each native entity through the native module's stand-in, writes
// the values that its wrapper only reads, and wraps it as the host does, through the wrapper's
// internal (IntPtr, bool) constructor (the host keeps ownership). Then sets properties on every
// wrapper kind and prints what the wrapper reads back; a write-only property is printed as the
// native entity holds it. Last come SetAllScale for each kind that has it, and the conversions.
internal static unsafe class Program
{
    /// <summary>
    /// Every pointer New hands out, in order; the delete loop at the end of Main walks exactly this
    /// list, so an entity made any other way is missed by it.
    /// </summary>
    private static readonly List<IntPtr> Natives = new List<IntPtr>();

    /// <summary>
    /// Returns the pointer as well as recording it, because Main writes fields through it before
    /// wrapping and reads them again after SetAllScale.
    /// </summary>
    private static T* New<T>() where T : unmanaged
    {
        var entity = NativeEntities.New<T>();
        Natives.Add((IntPtr)entity);
        return entity;
    }

    /// <summary>
    /// All Show calls finish before the first SetAllScale, so the first block of output holds the
    /// initializer values and only the later lines can show what SetAllScale changed.
    /// </summary>
    private static void Main()
    {
        var baseA = New<TH_DimBaseA>();
        // Arguments are evaluated left to right, so the initializer's setters have already run
        // when *baseA is copied and boxed for Show; the write-only properties are read from that
        // copy.
        Show(new THDimBaseA((IntPtr)baseA, false)
        {
            Radius = 5, TextHeight = 3.5, DimensionScale = 1, TextColor = 1, SymbolColor = 2, LeaderColor = 3,
            LineWidth = 25, SymbolLineWidth = 35, LeaderLineWidth = 18, IsAutoSize = true,
            DimensionBase = THDimBaseA.DimensionBaseType.TestedElement, DimensionEntity = THDimBaseA.DimensionEntityType.OnArc,
            BaseDirect = THDimBaseA.DirectionType.Vertical,
        }, *baseA);

        var baseDim = New<TH_DimBaseA>();
        // THBaseDimA's native half binds only getters for these two, so the values it reads back,
        // 0.5 and 4, can only be put here.
        baseDim->StartPointScale = 0.5;
        baseDim->DistanceFromEntity = 4;
        // The leader, goal, base and start point properties go through the native half's Set
        // bindings, which cast the pointer to TH_DimBaseA*; that is why baseDim is allocated as
        // one.
        Show(new THBaseDimA((IntPtr)baseDim, false)
        {
            Radius = 6, TextHeight = 2.5, DimensionScale = 1, IsLeaderDimension = true, IsGoalDimension = false,
            BaseDimension = THBaseDimA.BaseDimensionType.Rectangle, DimensionStartPoint = THBaseDimA.DimensionStartPointType.FillSixty,
        }, *baseDim);

        var base2018 = New<HC_DimBase2018>();
        Show(new HCDimBase2018((IntPtr)base2018, false) { Radius = 7, TextColor = 4, DimensionScale = 1, BaseDirect = THDimBaseA.DirectionType.Aligned }, *base2018);

        var rotate = New<HC_DimRotate>();
        // No SetAllScale call below is made on HCDimRotate; its Scale of 1 shows again in the last
        // summary line.
        Show(new HCDimRotate((IntPtr)rotate, false) { ArrowRadius = 1.5, TextHeight = 3.5, TextColor = 1, SymbolColor = 2, Scale = 1 }, *rotate);

        var rough = New<HC_DimRough>();
        Show(new HCDimRough((IntPtr)rough, false)
        {
            Radius = 4, TextHeight = 3.5, SymbolHeight = 5, SymbolTotalHeight = 11, IsSameSet = true,
            RoughType = HCDimRough.RoughSymbolType.RemoveMaterials, ProcessingTexture = HCDimRough.ProcessingTextureType.M,
            AttachType = HCDimRough.PositionType.OnLine, LeaderHeadSize = 2, LeaderColor = 3, TextColor = 1, SymbolColor = 2, DimensionScale = 1,
        }, *rough);

        var screw = New<HC_DimScrewThread>();
        // ScrewDistance sits in the entity's embedded Thread block, so it is written through that
        // member.
        screw->Thread.ScrewDistance = 12;
        Show(new HCDimScrewThread((IntPtr)screw, false)
        {
            Radius = 8, DimensionScale = 1, ScrewStyle = 1, ScrewInternalThread = 2, ScrewExternalThread = 3, ScrewLength = 30,
            TextColor = 1, LeaderColor = 3, HasScrewLead = true, HasScrewDirection = false, HasScrewDistance = true,
            HasScrewInternalThread = true, HasScrewExternalThread = false, HasScrewLength = true, IsAligned = true,
            ScrewSize = 16, ScrewLead = 2, TextHeight = 3.5, TextLine = 1, TextToDimensionLine = 0.5, OutDimensionLine = 2, ArrowSize = 2.5,
            EntityStyle = HCDimScrewThread.EntityStyleType.SelectCircle,
        }, *screw);

        var tolerance2018 = New<HC_ToleranceEnt2018>();
        tolerance2018->CurrentEntry = 1;
        Show(new HCToleranceEnt2018((IntPtr)tolerance2018, false) { IsNoLeader = false, IsCircle = true, IsAllOver = true, ItemCount = 2 }, *tolerance2018);

        var iso = New<CISODimEntity>();
        Show(new ISODimEntity((IntPtr)iso, false)
        {
            Radius = 10, StartAngle = 0, EndAngle = 90, Scale = 1, JigStep = 2, NoDrawEntity = false, HasDrawText = true, IsAttached = true,
            EntityStyle = ISODimEntity.EntityStyleType.SelectedArc, ArrowStyle = ISODimEntity.ArrowStyleType.FortyFiveSolid,
        }, *iso);

        var hole = New<TH_DimCentralHole1>();
        Show(new THDimCentralHole((IntPtr)hole, false) { DimensionScale = 1, Style = 2, HasNationalStandardText = true }, *hole);

        var chamfer = New<TH_DimChamferUA>();
        Show(new THDimChamferUA((IntPtr)chamfer, false) { TextHeight = 3.5, DimensionScale = 1, TextColor = 1, Mode = 2, IsTextArrange = true, HasDegree = true }, *chamfer);

        var leader = New<TH_DimLeaderUA>();
        // Text height and colour are seeded natively, so the initializer sets only the flags and
        // the text position.
        leader->TextHeight = 2.5;
        leader->TextColor = 3;
        Show(new THDimLeaderUA((IntPtr)leader, false)
        {
            HasToleranceNumber = true, HasToleranceOffset = false, HasFollowText = true, PositionType = THDimLeaderUA.TextPositionType.Top,
        }, *leader);

        var roughA = New<TH_DimRoughA>();
        // Integer casts into the native enum types write the values directly, bypassing the
        // wrapper's own enums.
        roughA->HasPrefixText = 1;
        roughA->AttachType = (TH_DimRoughA.PosType)1;
        roughA->Rough = (TH_DimRoughA.RoughType)2;
        roughA->ProcessingTexture = (TH_DimRoughA.JiaGongWenLi)3;
        roughA->LeftUpperSymbol = (TH_DimRoughA.RoughMode)1;
        roughA->LeftDownSymbol = (TH_DimRoughA.RoughMode)3;
        Show(new THDimRoughA((IntPtr)roughA, false)
        {
            Radius = 4, TextHeight = 3.5, AverageRoughness = 1.6, MaximumPeakHeight = 6.3, TextDistance = 1, DimensionScale = 1,
            SymbolColor = 2, TextColor = 1, IsSameSet = true,
        }, *roughA);

        var taper = New<TH_DimTaperSlope1>();
        Show(new THDimTaperSlope((IntPtr)taper, false)
        {
            TextHeight = 3.5, DimensionScale = 1, HasAngle = true, HasLeader = true, IsSymbolLabel = false, IsTaper = true, OrientType = 1, TextColor = 256,
        }, *taper);

        var weld = New<TH_DimWeld>();
        weld->SymbolUnderBasePlate = 4;
        weld->SymbolUpperBasePlate = 8;
        Show(new THDimWeld((IntPtr)weld, false)
        {
            DimensionScale = 1, TextHeight = 3.5, TextColor = 1, IsSiteSymbol = true, IsSurroundWeldSymbol = false, IsStaggerWeldSymbol = true,
            IsTailSymbol = true, IsThreeSideWeldSymbolInArrow = true, IsThreeSideWeldSymbolNotInArrow = false,
            BasicSymbolInArrow = THDimWeld.BasicSymbolType.DimensionV, BasicSymbolNotInArrow = THDimWeld.BasicSymbolType.DimensionCorner,
            DashedPosition = THDimWeld.DashedPositionType.DashedUp,
            AuxiliarySymbolInArrow = THDimWeld.AuxiliarySymbolType.Concave, AuxiliarySymbolNotInArrow = THDimWeld.AuxiliarySymbolType.Flat,
        }, *weld);

        var weld2011 = New<TH_DimWeld2011>();
        Show(new THDimWeld2011((IntPtr)weld2011, false)
        {
            CommonSymbol = 3, BasicSymbolInArrow = 108, BasicSymbolNotInArrow = 101, IsTailClosed = true, DimensionScale = 1, TextHeight = 2.5,
            DashedPosition = THDimWeld.DashedPositionType.DashedDown,
        }, *weld2011);

        var elev = New<TH_ElevEnt>();
        Show(new THElevEnt((IntPtr)elev, false)
        {
            TextHeight = 3.5, SymbolHeight = 3, DimensionScale = 1, TextColor = 1, SymbolColor = 2, Precision = 3, Type = 1, Direction = -1, IsFixedText = true,
        }, *elev);

        var tolerance = New<TH_ToleranceEnt>();
        tolerance->CurrentEntry = 2;
        Show(new THToleranceEnt((IntPtr)tolerance, false) { IsNoLeader = true, IsCircle = false, ItemCount = 3 }, *tolerance);

        var xuhao = New<TH_XuHaoEntity>();
        xuhao->AddVertex(0, 0, 0);
        xuhao->AddVertex(10, 5, 0);
        xuhao->AddVertex(20, 5, 0);
        // Kept in a variable rather than built inline, because RemoveLastVertex must run on the
        // wrapper before Show copies the entity.
        var serial = new THXuHaoEntity((IntPtr)xuhao, false)
        {
            HasLeader = true, Scale = 1, IsRegular = true, TextHeight = 3.5, TextWidth = 0.7, Phi = 8, NumberTextHeight = 5,
            ArrowColor = 3, ArrowSize = 2, Type = THXuHaoEntity.SerialNumberType.Rounded,
        };
        serial.RemoveLastVertex();
        Show(serial, *xuhao);

        // Each call gets its own value, 1.5 to 6.5 in steps of 0.5, so each scale printed below
        // points to one call; a 1.5 can come only from THDimBaseA.SetAllScale, which is checked on
        // three entities.
        THDimBaseA.SetAllScale(1.5);
        HCDimRough.SetAllScale(2);
        HCToleranceEnt2018.SetAllScale(2.5);
        THDimCentralHole.SetAllScale(3);
        THDimChamferUA.SetAllScale(3.5);
        THDimLeaderUA.SetAllScale(4);
        THDimRoughA.SetAllScale(4.5);
        THDimTaperSlope.SetAllScale(5);
        THDimWeld.SetAllScale(5.5);
        THElevEnt.SetAllScale(6);
        THToleranceEnt.SetAllScale(6.5);
        Console.WriteLine("SetAllScale, scale of each native entity:");
        // These read through the live pointers, not Show's copies, so they show the fields after
        // SetAllScale; HCDimBase2018 and THDimWeld2011 are read in their embedded Base and Weld
        // blocks.
        Console.WriteLine($"  THDimBaseA(1.5): THDimBaseA {baseA->DimensionScale}, THBaseDimA {baseDim->DimensionScale}, HCDimBase2018 {base2018->Base.DimensionScale}");
        Console.WriteLine($"  HCDimRough(2): {rough->DimensionScale}; HCToleranceEnt2018(2.5): {tolerance2018->Scale}; THDimCentralHole(3): {hole->DimensionScale}");
        Console.WriteLine($"  THDimChamferUA(3.5): {chamfer->DimensionScale}; THDimLeaderUA(4): {leader->Scale}; THDimRoughA(4.5): {roughA->DimensionScale}");
        Console.WriteLine($"  THDimTaperSlope(5): {taper->DimensionScale}; THDimWeld(5.5): THDimWeld {weld->DimensionScale}, THDimWeld2011 {weld2011->Weld.DimensionScale}");
        Console.WriteLine($"  THElevEnt(6): {elev->DimensionScale}; THToleranceEnt(6.5): {tolerance->Scale}");
        // A control line: these four kinds get no SetAllScale call, and each had its scale set to
        // 1 by its initializer.
        Console.WriteLine($"  without SetAllScale: HCDimRotate {rotate->Scale}, HCDimScrewThread {screw->DimensionScale}, ISODimEntity {iso->Scale}, THXuHaoEntity {xuhao->Scale}");

        Console.WriteLine($"THElevEnt.ToDataColor(7) = {THElevEnt.ToDataColor(7)}, FromDataColor(8) = {THElevEnt.FromDataColor(8)}");
        // FromOldSymbol's result is cast to int so it prints as a number; the other two print
        // through their own types' ToString.
        Console.WriteLine($"THDimWeld2011.FromOldSymbol(DimensionV) = {(int)THDimWeld2011.FromOldSymbol(THDimWeld.BasicSymbolType.DimensionV)}, "
            + $"ToOldSymbol(108) = {THDimWeld2011.ToOldSymbol((THDimWeld.BasicSymbolType)108)}, "
            + $"FromOldAuxiliarySymbol(Concave) = {THDimWeld2011.FromOldAuxiliarySymbol(THDimWeld.AuxiliarySymbolType.Concave)}");

        // Runs last, as every line above dereferences these pointers.
        foreach (var entity in Natives) NativeEntities.Delete(entity);
    }

    /// <summary>
    /// Prints the wrapper's readable properties as it reads them, then its write-only ones as the
    /// native entity holds them (a native field of the same name, in the entity or a block it embeds).
    /// </summary>
    private static void Show(object wrapper, object native)
    {
        // Keeps only properties declared in Solvania.Mechanical, so bases such as THDimBaseA stay
        // in while members declared in other namespaces drop out.
        var properties = wrapper.GetType().GetProperties().Where(p => p.DeclaringType.Namespace == "Solvania.Mechanical").ToList();
        // A name declared more than once, as when a subclass hides a base property, is prefixed
        // with its declaring type unless that is the wrapper's own: Radius on both the wrapper and
        // base THDimBaseA prints as Radius=… and THDimBaseA.Radius=…. The getters run lazily,
        // inside the string.Join below.
        var read = properties.Where(p => p.GetGetMethod() != null).Select(p =>
            (properties.Count(q => q.Name == p.Name) > 1 && p.DeclaringType != wrapper.GetType() ? p.DeclaringType.Name + "." : "")
            + p.Name + "=" + Text(p.GetValue(wrapper)));
        // With no field of the property's name, NativeField gives null, which Text turns into an
        // empty value, printing as Style= for example.
        var written = properties.Where(p => p.GetGetMethod() == null).Select(p => p.Name + "=" + Text(NativeField(native, p.Name)));
        Console.WriteLine(wrapper.GetType().Name + ": " + string.Join(", ", read));
        if (written.Any()) Console.WriteLine("  write-only, as the native entity holds them: " + string.Join(", ", written));
    }

    /// <summary>
    /// Depth-first search: the entity's own fields first, then each embedded struct field in
    /// declaration order, taking the first non-null hit. Primitives and enums are not searched
    /// into, and null comes back when nothing matches.
    /// </summary>
    private static object NativeField(object native, string name)
    {
        var fields = native.GetType().GetFields();
        var field = fields.FirstOrDefault(f => f.Name == name);
        if (field != null) return field.GetValue(native);
        return fields.Where(f => f.FieldType.IsValueType && !f.FieldType.IsPrimitive && !f.FieldType.IsEnum)
            .Select(f => NativeField(f.GetValue(native), name)).FirstOrDefault(value => value != null);
    }

    /// <summary>
    /// Invariant culture keeps decimals as 3.5 under any locale, and a null value becomes an empty
    /// string.
    /// </summary>
    private static string Text(object value) => Convert.ToString(value, CultureInfo.InvariantCulture);
}
