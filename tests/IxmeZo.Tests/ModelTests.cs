/*
 * Checks loading and writing back the drawing model: each paper with its frame, title, parameter,
 * additional and code blocks and BOM, plus asynchronous load and update with their events and the
 * refusal of unknown or read-only keys. It also covers frame parsing from name/value entries,
 * attribute realignment, and the native module calls for serial-number entities and the PLM
 * reader. The frame tests skip the sample drawing and build a bare in-memory database that holds
 * only a FRAME record, so each parsing case is isolated.
 */
using IxmeZo;
using IxmeZo.Common;
using IxmeZo.Standard;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using HostDatabase = Solvania.Gscad.DatabaseServices.Database;

public class ModelTests
{
    [Fact]
    public void Load_reads_each_paper_with_its_frame_and_blocks()
    {
        var (_, db) = Sample.Open();

        Assert.True(db.HasLoaded);
        Assert.Equal(new[] { "A3-1", "A3-2" }, db.PaperNames);
        Assert.Equal("3.0", db.JxVersion);
        Assert.EndsWith("sample.dwg", db.FilePath);
        var main = db["A3-1"];
        Assert.Same(main, db[0]);
        // An index past the last paper yields null instead of throwing.
        Assert.Null(db[2]);
        Assert.Equal(new[] { 420.0, 297, 0 }, main.RightTopPoint);
        Assert.Equal(("GB-MXB", 1.0, 420.0, 297.0), (main.Frame.BomStyleName, main.Frame.Scale, main.Frame.Length, main.Frame.Width));
        Assert.Equal("齿轮箱", main.Title["图样名称"]);
        Assert.Equal("40", main.Csl["齿数"]);
        Assert.Equal("D-001", main.Fjl["底图总号"]);
        Assert.Equal(("代号", "GX-01"), (main.Dhl.Key, main.Dhl.Value));
        Assert.Equal(new[] { "1", "2", "3" }, main.Bom.SerialNumbers);
        var second = db[1];
        Assert.Equal(new[] { 500.0, 0, 0 }, second.LeftBottomPoint);
        // The second frame spans 840 by 594 from (500,0), twice the 420 by 297 of the first, which
        // matches its scale of 2.
        Assert.Equal(new[] { 1340.0, 594, 0 }, second.RightTopPoint);
        Assert.Equal(2.0, second.Frame.Scale);
        // The second paper has no parameter or additional block, so these properties are null, not
        // empty.
        Assert.Null(second.Csl);
        Assert.Null(second.Fjl);
        Assert.Equal(new[] { "1", "2" }, second.Bom.SerialNumbers);
    }

    [Fact]
    public async Task LoadAsync_raises_Loaded_and_the_drawing_reads_as_loaded()
    {
        var (_, db) = Sample.Open(load: false);
        var loaded = new TaskCompletionSource<bool>();
        ((IDatabaseEvent)db).Loaded += (_, _) => loaded.SetResult(db.HasLoaded);

        db.LoadAsync();

        Assert.True(await loaded.Task.WaitAsync(TimeSpan.FromSeconds(30)));
        Assert.Equal(2, db.PaperCount);
    }

    [Fact]
    public async Task Edited_values_are_written_back_and_saved()
    {
        var (app, db) = Sample.Open();
        var paper = db[0];
        paper.Title["设计"] = "王五";
        paper.Csl["齿数"] = "41";
        paper.Fjl["签字"] = "赵六";
        paper.Dhl.Value = "GX-01A";
        db[1].Title["材料"] = "40Cr";
        var updated = new TaskCompletionSource();
        ((IDatabaseEvent)db).Updated += (_, _) => updated.TrySetResult();

        db.UpdateAsync();
        // Waiting for Updated before Save makes sure the edits are in the drawing when it is
        // written.
        await updated.Task.WaitAsync(TimeSpan.FromSeconds(30));
        db.Save();
        // Quit releases the file so it can be opened again from the same path.
        app.Quit();

        var (_, again) = Sample.Open(path: db.FilePath);
        Assert.Equal(("王五", "41", "赵六", "GX-01A"), (again[0].Title["设计"], again[0].Csl["齿数"], again[0].Fjl["签字"], again[0].Dhl.Value));
        Assert.Equal("40Cr", again[1].Title["材料"]);
        // Changing the code block to GX-01A leaves the title's own code field as it was.
        Assert.Equal("GX-01", again[0].Title["图样代号"]);
    }

    [Fact]
    public void Unknown_keys_and_read_only_BOM_fields_are_refused()
    {
        var (_, db) = Sample.Open();
        var paper = db[0];

        Assert.Throws<KeyNotFoundException>(() => paper.Title["nope"] = "x");
        Assert.Throws<KeyNotFoundException>(() => paper.Csl["nope"] = "x");
        Assert.Throws<KeyNotFoundException>(() => paper.Fjl["nope"] = "x");
        // The serial number column exists but may not be written, so it is refused with
        // ArgumentException, not KeyNotFoundException.
        Assert.Throws<ArgumentException>(() => paper.Bom[0]["序号"] = "9");
        Assert.Throws<KeyNotFoundException>(() => paper.Bom[0]["nope"] = "x");
    }

    [Theory]
    [InlineData("1:50", 50.0)]
    [InlineData("2:1", 0.5)]
    [InlineData("50", 1.0)]
    [InlineData(null, 1.0)]
    [InlineData("0:1", double.PositiveInfinity)]
    public void Frame_scale_is_b_over_a_and_one_when_unreadable(string scale, double expected)
    {
        // An a:b entry gives a scale of b / a. So 1:50 gives 50, 2:1 gives 0.5, and 0:1 divides by
        // zero to positive infinity. A value without a colon, or no entry at all, leaves the
        // default of 1.
        Assert.Equal(expected, LoadFrame(scale == null ? new string[0] : new[] { "比例", scale }).Scale);
    }

    [Fact]
    public void Frame_reads_name_value_pairs_sizes_and_flags()
    {
        // A non-numeric width such as A4 reads as 0. Among these flag values only 1 turns a flag
        // on, while 0 and yes leave it off. The 附加栏内容 entry sets only FjlStyleName, so HaveFjl
        // stays false and the title style stays empty.
        var frame = LoadFrame("图幅长L", "420", "图幅宽W", "A4", "标题栏", "1", "参数栏", "0", "附加栏内容", "FJ", "代号栏状态", "yes");

        Assert.Equal((420.0, 0.0), (frame.Length, frame.Width));
        Assert.Equal((true, false, false, false), (frame.HaveBtl, frame.HaveCsl, frame.HaveFjl, frame.HaveDhl));
        Assert.Equal(("FJ", ""), (frame.FjlStyleName, frame.TitleStyleName));
        // A name given twice is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => LoadFrame("比例", "1:2", "比例", "1:3"));
    }

    [Fact]
    public void Frame_skips_pairs_with_other_codes_and_an_odd_last_entry()
    {
        var frame = LoadFrame(new TypedValue(300, "图幅长L"), new TypedValue(1000, "594"), new TypedValue(300, "图幅宽W"),
            new TypedValue(301, "420"), new TypedValue(300, "比例"));

        // Only a 300-coded name followed by a 301-coded value forms a pair. The 1000-coded length
        // is skipped and the width pair reads 420. The trailing name has no value, so the scale
        // stays 1.
        Assert.Equal((0.0, 420.0, 1.0), (frame.Length, frame.Width, frame.Scale));
    }

    [Fact]
    public void Other_attributes_are_realigned_by_their_definition_span()
    {
        // The span runs from (10,0) to (30,0) in the block, at scale 2 from (100,50): (120,50) to (160,50).
        AttributeReference Align(string text, string alignment, TextHorizontalMode mode = TextHorizontalMode.TextFit)
        {
            var definition = new AttributeDefinition { Tag = "T", HorizontalMode = mode, Position = new Point3d(10, 0, 0), AlignmentPoint = new Point3d(30, 0, 0) };
            if (alignment != null)
                definition.XData = new ResultBuffer(new TypedValue(1001, "HC_XDATA_ALIGN"), new TypedValue(1070, (short)1), new TypedValue(1000, alignment));
            var reference = new AttributeReference { TextString = text, Height = 3.5, HorizontalMode = TextHorizontalMode.TextLeft };
            new OtherAttributeAlignmentUpdater(2, 0.8) { Definition = definition, Reference = reference, BlockReferencePosition = new Point3d(100, 50, 0) }.Update();
            return reference;
        }

        var left = Align("AB", "LEFT");
        // LEFT anchors the text at the span start and applies the width factor 0.8 passed to the
        // updater.
        Assert.Equal((TextHorizontalMode.TextLeft, new Point3d(120, 50, 0), 0.8), (left.HorizontalMode, left.Position, left.WidthFactor));
        var right = Align("AB", "RIGHT");
        // RIGHT anchors the text at the span end through the alignment point.
        Assert.Equal((TextHorizontalMode.TextRight, new Point3d(160, 50, 0)), (right.HorizontalMode, right.AlignmentPoint));
        var centre = Align("AB", null);
        // With no alignment XData, the text is centred on the span midpoint (140,50).
        Assert.Equal((TextHorizontalMode.TextCenter, new Point3d(140, 50, 0)), (centre.HorizontalMode, centre.AlignmentPoint));
        var tooWide = Align("ABCDEFGHIJKLMNO", "LEFT");
        // Text too long for the span keeps TextFit, stretched between both span ends instead of
        // being left-aligned.
        Assert.Equal((TextHorizontalMode.TextFit, new Point3d(120, 50, 0), new Point3d(160, 50, 0)), (tooWide.HorizontalMode, tooWide.Position, tooWide.AlignmentPoint));
        var notFit = Align("AB", "LEFT", TextHorizontalMode.TextCenter);
        // A definition that is not TextFit leaves the reference untouched, keeping TextLeft and
        // the origin position it was built with.
        Assert.Equal((TextHorizontalMode.TextLeft, Point3d.Origin), (notFit.HorizontalMode, notFit.Position));
    }

    [Fact]
    public void BOM_attributes_are_rescaled_and_squeezed_into_their_default_width()
    {
        AttributeReference Align(string text, bool withWidth)
        {
            var reference = new AttributeReference { Tag = "名称", TextString = text, Height = 1, WidthFactor = 1 };
            if (withWidth)
                reference.XData = new ResultBuffer(new TypedValue(1001, "HC_BOMRECORDER"), new TypedValue(1000, "DEFWIDTH"), new TypedValue(1040, 20.0),
                    new TypedValue(1000, "DEFTEXTHEIGHT"), new TypedValue(1040, 3.5));
            // The updater is given scale 2 and the BOM width factor 0.667.
            new BomRowAlignmentUpdater(2, 0.667) { Reference = reference }.Update();
            return reference;
        }

        var narrow = Align("AB", true);
        // Short text gets height DEFTEXTHEIGHT 3.5 × 2 = 7 and the width factor 0.667.
        Assert.Equal((7.0, 0.667), (narrow.Height, narrow.WidthFactor));
        var wide = Align("ABCDE", true);
        // Longer text is squeezed until its extents measure DEFWIDTH, 20 units, across.
        Assert.Equal(20.0, wide.GeometricExtents.MaxPoint.X - wide.GeometricExtents.MinPoint.X, 6);
        // Without the DEFWIDTH and DEFTEXTHEIGHT XData, the reference keeps its height and width
        // factor of 1.
        Assert.Equal((1.0, 1.0), (Align("ABCDE", false).Height, Align("ABCDE", false).WidthFactor));
    }

    [Fact]
    public void Serial_number_entities_are_created_queried_and_removed_through_the_native_module()
    {
        var (_, db) = Sample.Open(load: false);
        var host = db.InternalDatabase.UnmanagedObject;
        var first = PlatformInvoke.CreateXHEntity(1, "①", 1, new Point3d(100, 100, 0), new Point3d(120, 120, 0), "", "", "dot", 2.5, 1, host);
        var second = PlatformInvoke.CreateXHEntity("{\"Content\":\"2\",\"StartPoint\":[900,300,0]}", host);
        // This entity runs from (-50,0) to (0,0), outside both frames, so it belongs to no paper.
        PlatformInvoke.CreateXHEntity(1, "3", 1, new Point3d(-50, 0, 0), new Point3d(0, 0, 0), "", "", "", 2.5, 1, host);

        db.Load();

        var entities = ((IxmeZo.Standard.Database)db).SerialNumberEntityCollection.ToList();
        // The first two entities come back in creation order, with the handles the native calls
        // returned.
        Assert.Equal(new[] { first.Value, second.Value }, entities.Take(2).Select(e => e.Handle.Value));
        Assert.Equal(new[] { "①", "2", "3" }, entities.Select(e => e.Content));
        // The first point (100,100) lies in A3-1, which spans 0 to 420. The second point (900,300)
        // lies in A3-2, which spans 500 to 1340. The third entity has no paper.
        Assert.Equal(new[] { "A3-1", "A3-2", null }, entities.Select(e => e.Paper?.Name));
        Assert.True(PlatformInvoke.RemoveXHEntity(first, host));
        // Removing an entity that is already gone reports false instead of throwing.
        Assert.False(PlatformInvoke.RemoveXHEntity(first, host));
        db.Load();
        Assert.Equal(new[] { "2", "3" }, ((IxmeZo.Standard.Database)db).SerialNumberEntityCollection.Select(e => e.Content));
    }

    [Fact]
    public void The_PLM_reader_hands_on_the_data_its_setting_points_at()
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "零件 PLM-7 𝒳");
        // setenv writes the native process environment that the native reader reads. The last
        // argument 1 lets it overwrite an existing value.
        Assert.Equal(0, setenv("PLM_READER_DATA", file, 1));

        var length = PlatformInvoke.PlmReaderCreateBuffer();
        // Capacity is one more than the length CreateBuffer reports, so the whole text fits.
        var buffer = new System.Text.StringBuilder(length + 1);
        var copied = PlatformInvoke.PlmReaderLoadData(buffer, buffer.Capacity);
        // The buffer is released once the data has been copied out.
        PlatformInvoke.PlmReaderReleaseBuffer();

        // The count is in UTF-16 units: nine for 零件 PLM-7 with its two spaces, plus two for the
        // surrogate pair of 𝒳, giving 11.
        Assert.Equal((11, "零件 PLM-7 𝒳"), (copied, buffer.ToString()));
        Assert.Equal(0, setenv("PLM_READER_DATA", "/nonexistent", 1));
        // With the setting pointing at a missing file, CreateBuffer returns -1.
        Assert.Equal(-1, PlatformInvoke.PlmReaderCreateBuffer());
    }

    [System.Runtime.InteropServices.DllImport("libc.so.6")]
    private static extern int setenv(string name, string value, int overwrite);

    /// <summary>
    /// Even positions become 300-coded names and odd positions 301-coded values, the pairing that
    /// Frame reads.
    /// </summary>
    private static Frame LoadFrame(params string[] pairs) =>
        LoadFrame(pairs.Select((s, i) => new TypedValue(i % 2 == 0 ? 300 : 301, s)).ToArray());

    private static Frame LoadFrame(params TypedValue[] data)
    {
        var host = new HostDatabase(true, false);
        // The record goes into a fresh in-memory database's named objects dictionary, so Load
        // reads nothing from the sample drawing.
        var id = Sample.Get<DBDictionary>(host.NamedObjectsDictionaryId).SetAt("FRAME", new Xrecord { Data = new ResultBuffer(data) });
        var frame = new Frame { FrameDictId = id };
        ((ILoadable)frame).Load();
        return frame;
    }
}
