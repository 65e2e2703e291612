/*
 * Checks how the Solvania.Mechanical wrappers map their properties onto native entity struct
 * fields: boolean flags, colours, enum values, write-only values, class-wide scale setters and
 * conversion helpers. Each test allocates native structs through New, wraps a pointer with the
 * wrapper's constructor, and either writes a native field and reads the property, or sets the
 * property and reads the field back. New records each allocation in _natives so Dispose frees it;
 * xUnit creates a fresh instance per test, so nothing leaks between tests.
 */
using System;
using System.Collections.Generic;
using Solvania.Mechanical;
using Xunit;

// The rules the wrappers apply between their properties and the native entities, which the tests
// allocate and wrap as the host does. All tests are in one class, so they run one after another
// (SetAllScale reaches every live entity of a kind).
public unsafe class WrapperRulesTests : IDisposable
{
    /// <summary>
    /// Native entities allocated by this test instance, freed in Dispose.
    /// </summary>
    private readonly List<IntPtr> _natives = new List<IntPtr>();

    private T* New<T>() where T : unmanaged
    {
        var entity = NativeEntities.New<T>();
        _natives.Add((IntPtr)entity);
        return entity;
    }

    public void Dispose()
    {
        foreach (var entity in _natives) NativeEntities.Delete(entity);
    }

    /// <summary>
    /// Reflection by name: the flag string must match a public property exactly, or GetProperty
    /// yields null and the call throws.
    /// </summary>
    private static bool Get(object wrapper, string flag) => (bool)wrapper.GetType().GetProperty(flag).GetValue(wrapper);

    private static void Set(object wrapper, string flag, bool value) => wrapper.GetType().GetProperty(flag).SetValue(wrapper, value);

    /// <summary>A positive native value reads as true, zero or negative as false; true is written as 1, false as 0.</summary>
    private static void PositiveFlag(object wrapper, string flag, int* field)
    {
        *field = -1;
        // -1 shows that negative values read as false, not only zero.
        Assert.False(Get(wrapper, flag));
        *field = 2;
        Assert.True(Get(wrapper, flag));
        // Writing false then true checks the stored values are exactly 0 and 1, not just zero and
        // non-zero.
        Set(wrapper, flag, false);
        Assert.Equal(0, *field);
        Set(wrapper, flag, true);
        Assert.Equal(1, *field);
    }

    /// <summary>Any non-zero native byte reads as true; true is written as 1, false as 0.</summary>
    private static void NonZeroFlag(object wrapper, string flag, byte* field)
    {
        *field = 2;
        // 2 shows that any non-zero byte reads as true, not only 1.
        Assert.True(Get(wrapper, flag));
        *field = 0;
        Assert.False(Get(wrapper, flag));
        Set(wrapper, flag, true);
        Assert.Equal(1, *field);
        Set(wrapper, flag, false);
        Assert.Equal(0, *field);
    }

    [Fact]
    public void FlagsReadAsPositive()
    {
        // The screw thread flags live in the nested Thread struct.
        var s = New<HC_DimScrewThread>();
        var screw = new HCDimScrewThread((IntPtr)s, false);
        PositiveFlag(screw, "HasScrewLead", &s->Thread.HasScrewLead);
        PositiveFlag(screw, "HasScrewDirection", &s->Thread.HasScrewDirection);
        PositiveFlag(screw, "HasScrewDistance", &s->Thread.HasScrewDistance);
        PositiveFlag(screw, "HasScrewInternalThread", &s->Thread.HasScrewInternalThread);
        PositiveFlag(screw, "HasScrewExternalThread", &s->Thread.HasScrewExternalThread);
        PositiveFlag(screw, "HasScrewLength", &s->Thread.HasScrewLength);
        PositiveFlag(screw, "IsAligned", &s->Thread.IsAligned);
        var t = New<HC_ToleranceEnt2018>();
        var tolerance = new HCToleranceEnt2018((IntPtr)t, false);
        PositiveFlag(tolerance, "IsNoLeader", &t->IsNoLeader);
        PositiveFlag(tolerance, "IsCircle", &t->IsCircle);
        PositiveFlag(tolerance, "IsAllOver", &t->IsAllOver);
        var i = New<CISODimEntity>();
        var iso = new ISODimEntity((IntPtr)i, false);
        PositiveFlag(iso, "NoDrawEntity", &i->NoDrawEntity);
        PositiveFlag(iso, "IsAttached", &i->IsAttached);
        var l = New<TH_DimLeaderUA>();
        var leader = new THDimLeaderUA((IntPtr)l, false);
        PositiveFlag(leader, "HasToleranceNumber", &l->HasToleranceNumber);
        PositiveFlag(leader, "HasToleranceOffset", &l->HasToleranceOffset);
        PositiveFlag(leader, "HasFollowText", &l->HasFollowText);
    }

    [Fact]
    public void FlagsReadAsNonZero()
    {
        var h = New<TH_DimCentralHole1>();
        var hole = new THDimCentralHole((IntPtr)h, false);
        NonZeroFlag(hole, "HasNationalStandardText", &h->HasNationalStandardText);
        var s = New<TH_DimTaperSlope1>();
        var taper = new THDimTaperSlope((IntPtr)s, false);
        NonZeroFlag(taper, "HasAngle", &s->HasAngle);
        NonZeroFlag(taper, "HasLeader", &s->HasLeader);
        NonZeroFlag(taper, "IsSymbolLabel", &s->IsSymbolLabel);
        NonZeroFlag(taper, "IsTaper", &s->IsTaper);
        var w = New<TH_DimWeld2011>();
        var weld = new THDimWeld2011((IntPtr)w, false);
        NonZeroFlag(weld, "IsSiteSymbol", &w->Weld.IsSiteSymbol);
        NonZeroFlag(weld, "IsSurroundWeldSymbol", &w->Weld.IsSurroundWeldSymbol);
        NonZeroFlag(weld, "IsStaggerWeldSymbol", &w->Weld.IsStaggerWeldSymbol);
        NonZeroFlag(weld, "IsTailSymbol", &w->Weld.IsTailSymbol);
        NonZeroFlag(weld, "IsThreeSideWeldSymbolInArrow", &w->Weld.IsThreeSideWeldSymbolInArrow);
        NonZeroFlag(weld, "IsThreeSideWeldSymbolNotInArrow", &w->Weld.IsThreeSideWeldSymbolNotInArrow);
        NonZeroFlag(weld, "IsTailClosed", &w->IsTailClosed);
        var t = New<TH_ToleranceEnt>();
        var tolerance = new THToleranceEnt((IntPtr)t, false);
        NonZeroFlag(tolerance, "IsNoLeader", &t->IsNoLeader);
        NonZeroFlag(tolerance, "IsCircle", &t->IsCircle);

        var r = New<TH_DimRoughA>();
        // This flag is checked on its own: 2 reads as true.
        r->HasPrefixText = 2;
        Assert.True(new THDimRoughA((IntPtr)r, false).HasPrefixText);
        var x = New<TH_XuHaoEntity>();
        var serial = new THXuHaoEntity((IntPtr)x, false);
        // IsRegular reads -1 as true, following the non-zero rule rather than the positive one,
        // and writes true as 1.
        x->IsRegular = -1;
        Assert.True(serial.IsRegular);
        serial.IsRegular = true;
        Assert.Equal(1, x->IsRegular);
    }

    [Fact]
    public void ColoursAsShortAndUShort()
    {
        var s = New<TH_DimTaperSlope1>();
        // 65535 is stored in a short field as -1, the same 16 bits.
        var taper = new THDimTaperSlope((IntPtr)s, false) { TextColor = 65535 };
        Assert.Equal(-1, s->TextColor);
        s->TextColor = -2;
        // Read back as unsigned: -2 becomes 65536 - 2 = 65534.
        Assert.Equal(65534, taper.TextColor);

        var r = New<TH_DimRoughA>();
        // These colours are unsigned natively, so 65535 and 40000 are stored unchanged.
        new THDimRoughA((IntPtr)r, false) { SymbolColor = 65535, TextColor = 40000 };
        Assert.Equal(new ushort[] { 65535, 40000 }, new[] { r->SymbolColor, r->TextColor });
    }

    [Fact]
    public void EnumsCastByNumber()
    {
        var b = New<TH_DimBaseA>();
        // A value outside the named members, 9, passes through; Aligned is stored as 2.
        var datum = new THDimBaseA((IntPtr)b, false) { DimensionBase = (THDimBaseA.DimensionBaseType)9, BaseDirect = THDimBaseA.DirectionType.Aligned };
        Assert.Equal(9, (int)b->DimensionBase);
        Assert.Equal(2, (int)b->Direct);
        // Native 2 maps to OnArc.
        b->DimensionEntity = (TH_DimBaseA.DimEntType)2;
        Assert.Equal(THDimBaseA.DimensionEntityType.OnArc, datum.DimensionEntity);

        var w = New<TH_DimWeld>();
        // DashedDown is stored as 1 and DimensionMR as 27.
        var weld = new THDimWeld((IntPtr)w, false) { DashedPosition = THDimWeld.DashedPositionType.DashedDown, BasicSymbolNotInArrow = THDimWeld.BasicSymbolType.DimensionMR };
        Assert.Equal(1, (int)w->DashedPosition);
        Assert.Equal(27, (int)w->BasicSymbolNotInArrow);
        // Native -1 reads as DashedUp, while an unnamed 9 passes through unchanged.
        w->DashedPosition = (TH_DimWeld.DASHEDPOSITION)(-1);
        w->AuxiliarySymbolInArrow = (TH_DimWeld.FZFH)9;
        Assert.Equal(THDimWeld.DashedPositionType.DashedUp, weld.DashedPosition);
        Assert.Equal(9, (int)weld.AuxiliarySymbolInArrow);

        var x = New<TH_XuHaoEntity>();
        // Basic is stored as -1, and native 7 reads as Special.
        var serial = new THXuHaoEntity((IntPtr)x, false) { Type = THXuHaoEntity.SerialNumberType.Basic };
        Assert.Equal(-1, (int)x->Type);
        x->Type = (EnumMechXHType)7;
        Assert.Equal(THXuHaoEntity.SerialNumberType.Special, serial.Type);

        var s = New<HC_DimScrewThread>();
        // Unnamed native 5 comes back as 5.
        s->EntityStyle = (HC_DimScrewThread.eEntityStyle)5;
        Assert.Equal(5, (int)new HCDimScrewThread((IntPtr)s, false).EntityStyle);
        var i = New<CISODimEntity>();
        // FortyFiveHollow is stored as 4 and SelectedCircle as 3.
        new ISODimEntity((IntPtr)i, false) { ArrowStyle = ISODimEntity.ArrowStyleType.FortyFiveHollow, EntityStyle = ISODimEntity.EntityStyleType.SelectedCircle };
        Assert.Equal(new[] { 4, 3 }, new[] { (int)i->ArrowStyle, (int)i->EntityStyle });
        var h = New<HC_DimRough>();
        // P is stored as 7 and OnArc as 2.
        new HCDimRough((IntPtr)h, false) { ProcessingTexture = HCDimRough.ProcessingTextureType.P, AttachType = HCDimRough.PositionType.OnArc };
        Assert.Equal(new[] { 7, 2 }, new[] { (int)h->ProcessingTexture, (int)h->AttachType });
        var r = New<TH_DimRoughA>();
        // Native 3 and 4 read as Rz and M.
        r->LeftDownSymbol = (TH_DimRoughA.RoughMode)3;
        r->ProcessingTexture = (TH_DimRoughA.JiaGongWenLi)4;
        var roughA = new THDimRoughA((IntPtr)r, false);
        Assert.Equal(THDimRoughA.RoughMode.Rz, roughA.LeftDownSymbol);
        Assert.Equal(THDimRoughA.ProcessingTextureType.M, roughA.ProcessingTexture);
        var l = New<TH_DimLeaderUA>();
        // Native 4 reads as Total.
        l->PositionType = (TH_DimLeaderUA.TXTPOSTYPE)4;
        Assert.Equal(THDimLeaderUA.TextPositionType.Total, new THDimLeaderUA((IntPtr)l, false).PositionType);
    }

    [Fact]
    public void WriteOnlyPropertiesReachTheNativeEntity()
    {
        // These properties are only written, so each is checked on the native field afterwards.
        var rotate = New<HC_DimRotate>();
        new HCDimRotate((IntPtr)rotate, false) { Scale = 2 };
        var screw = New<HC_DimScrewThread>();
        new HCDimScrewThread((IntPtr)screw, false) { Radius = 3, DimensionScale = 4 };
        var iso = New<CISODimEntity>();
        new ISODimEntity((IntPtr)iso, false) { Radius = 5, StartAngle = 6, EndAngle = 7, Scale = 8, JigStep = 9, HasDrawText = true };
        var datum = New<HC_DimBase2018>();
        new HCDimBase2018((IntPtr)datum, false) { DimensionScale = 10 };
        var hole = New<TH_DimCentralHole1>();
        new THDimCentralHole((IntPtr)hole, false) { DimensionScale = 11 };
        var chamfer = New<TH_DimChamferUA>();
        new THDimChamferUA((IntPtr)chamfer, false) { DimensionScale = 12 };
        var rough = New<TH_DimRoughA>();
        new THDimRoughA((IntPtr)rough, false) { DimensionScale = 13 };
        var taper = New<TH_DimTaperSlope1>();
        new THDimTaperSlope((IntPtr)taper, false) { DimensionScale = 14 };
        var weld = New<TH_DimWeld2011>();
        new THDimWeld2011((IntPtr)weld, false) { DimensionScale = 15 };
        var elev = New<TH_ElevEnt>();
        new THElevEnt((IntPtr)elev, false) { DimensionScale = 16, Direction = -1 };
        var x = New<TH_XuHaoEntity>();
        // Two vertices are added natively; RemoveLastVertex leaves one, seen both natively and
        // through the wrapper.
        x->AddVertex(0, 0, 0);
        x->AddVertex(1, 1, 0);
        var serial = new THXuHaoEntity((IntPtr)x, false) { Scale = 17 };
        serial.RemoveLastVertex();

        // The ninth expected value, 1, is HasDrawText true as stored natively.
        Assert.Equal(new double[] { 2, 3, 4, 5, 6, 7, 8, 9, 1, 10, 11, 12, 13, 14, 15, 16, -1, 17, 1, 1 }, new double[]
        {
            rotate->Scale, screw->Radius, screw->DimensionScale, iso->Radius, iso->StartAngle, iso->EndAngle, iso->Scale, iso->JigStep,
            iso->HasDrawText, datum->Base.DimensionScale, hole->DimensionScale, chamfer->DimensionScale, rough->DimensionScale,
            taper->DimensionScale, weld->Weld.DimensionScale, elev->DimensionScale, elev->Direction, x->Scale, x->NumVertices, serial.NumVertices,
        });
    }

    /// <summary>
    /// SetAllScale is static and reaches native entities that no wrapper holds.
    /// </summary>
    [Fact]
    public void SetAllScaleReachesEveryLiveEntityOfItsKind()
    {
        // Both TH_DimBaseA entities get 1 from HCDimBase2018.SetAllScale, alongside base2018's
        // Base.
        TH_DimBaseA* baseA = New<TH_DimBaseA>(), baseA2 = New<TH_DimBaseA>();
        var base2018 = New<HC_DimBase2018>();
        var rough = New<HC_DimRough>();
        var tolerance2018 = New<HC_ToleranceEnt2018>();
        var hole = New<TH_DimCentralHole1>();
        var chamfer = New<TH_DimChamferUA>();
        var leader = New<TH_DimLeaderUA>();
        var roughA = New<TH_DimRoughA>();
        var taper = New<TH_DimTaperSlope1>();
        // Both TH_DimWeld entities get 9 from THDimWeld2011.SetAllScale, as does weld2011's Weld.
        TH_DimWeld* weld = New<TH_DimWeld>(), weld2 = New<TH_DimWeld>();
        var weld2011 = New<TH_DimWeld2011>();
        var elev = New<TH_ElevEnt>();
        var tolerance = New<TH_ToleranceEnt>();

        // The tolerance and leader entities keep their value in Scale, the others in
        // DimensionScale.
        HCDimBase2018.SetAllScale(1);
        HCDimRough.SetAllScale(2);
        HCToleranceEnt2018.SetAllScale(3);
        THDimCentralHole.SetAllScale(4);
        THDimChamferUA.SetAllScale(5);
        THDimLeaderUA.SetAllScale(6);
        THDimRoughA.SetAllScale(7);
        THDimTaperSlope.SetAllScale(8);
        THDimWeld2011.SetAllScale(9);
        THElevEnt.SetAllScale(10);
        THToleranceEnt.SetAllScale(11);

        Assert.Equal(new double[] { 1, 1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 9, 9, 10, 11 }, new[]
        {
            baseA->DimensionScale, baseA2->DimensionScale, base2018->Base.DimensionScale, rough->DimensionScale, tolerance2018->Scale,
            hole->DimensionScale, chamfer->DimensionScale, leader->Scale, roughA->DimensionScale, taper->DimensionScale,
            weld->DimensionScale, weld2->DimensionScale, weld2011->Weld.DimensionScale, elev->DimensionScale, tolerance->Scale,
        });
        // A wrapper made afterwards reads the value that SetAllScale wrote.
        Assert.Equal(2, new HCDimRough((IntPtr)rough, false).DimensionScale);
    }

    [Fact]
    public void THBaseDimAThroughItsBoundNatives()
    {
        var b = New<TH_DimBaseA>();
        b->IsLeaderDimension = -1;
        // Native 5 reads as FillSixtyNone.
        b->DimensionStartPoint = 5;
        b->StartPointScale = 0.5;
        b->DistanceFromEntity = 4;
        var dim = new THBaseDimA((IntPtr)b, false);
        Assert.True(dim.IsLeaderDimension);
        Assert.Equal(THBaseDimA.DimensionStartPointType.FillSixtyNone, dim.DimensionStartPoint);
        // Each property and its Get method return the same native value.
        Assert.Equal(new[] { 0.5, 0.5, 4, 4 }, new[] { dim.StartPointScale, dim.GetStartPointScale(), dim.DistanceFromEntity, dim.GetDistanceFromEntity() });

        dim.IsLeaderDimension = false;
        dim.IsGoalDimension = true;
        // An unnamed 9 is written through unchanged and reads back as 9.
        dim.BaseDimension = (THBaseDimA.BaseDimensionType)9;
        dim.Radius = 3;
        Assert.Equal(new[] { 0, 1, 9 }, new[] { b->IsLeaderDimension, b->IsGoalDimension, b->BaseDimension });
        Assert.Equal(3, b->Radius);
        Assert.Equal((THBaseDimA.BaseDimensionType)9, dim.BaseDimension);
    }

    [Fact]
    public void THElevEntColourConversions()
    {
        // 7 and 8 map to each other in both directions.
        Assert.Equal(8, THElevEnt.ToDataColor(7));
        Assert.Equal(7, THElevEnt.FromDataColor(8));
    }

    [Fact]
    public void THDimWeld2011SymbolConversions()
    {
        // DimensionV maps to 108 and back.
        Assert.Equal(108, (int)THDimWeld2011.FromOldSymbol(THDimWeld.BasicSymbolType.DimensionV));
        Assert.Equal(THDimWeld.BasicSymbolType.DimensionV, THDimWeld2011.ToOldSymbol((THDimWeld.BasicSymbolType)108));
        // Concave maps to 202.
        Assert.Equal(202, THDimWeld2011.FromOldAuxiliarySymbol(THDimWeld.AuxiliarySymbolType.Concave));
    }
}
