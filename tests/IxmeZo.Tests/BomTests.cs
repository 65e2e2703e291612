/*
 * Covers the bill-of-materials model: adding and removing rows, editing cells, the XData layout of
 * a row, where header names come from, how rows are laid out in columns beside the title block,
 * and the natural order of serial numbers. Most checks look at three places that must stay in
 * step. These are the GB-MXB block references in the drawing, the row records kept in the
 * HC_BOM_DIC named dictionary for the main paper, and the model as read back by Load.
 */
using IxmeZo;
using IxmeZo.Common;
using IxmeZo.Standard;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

public class BomTests
{
    [Fact]
    public void Add_and_Remove_keep_the_row_record_block_reference_and_main_paper_copy_together()
    {
        var (_, db) = Sample.Open();
        var host = db.InternalDatabase;
        var bom = db[0].Bom;

        bom.Add("10");
        // Adding an existing serial number a second time is ignored, so only one row 10 exists.
        bom.Add("10");
        // The second paper uses the GB-MXB1 style and gets no copy in HC_BOM_DIC, as the null
        // check for 9 below confirms.
        db[1].Bom.Add("9");

        Assert.Equal(new[] { "1", "2", "3", "10" }, bom.SerialNumbers);
        Assert.Equal("10", bom["10"]["序号"]);
        Assert.Equal(4, Sample.References(host, "GB-MXB").Length);
        Assert.Equal(3, Sample.References(host, "GB-MXB1").Length);
        var added = Sample.References(host, "GB-MXB").Last();
        Assert.Equal(new Point3d(410, 66, 0), added.Position);
        Assert.Equal("10", Sample.Attributes(added)["序号"].TextString);
        Assert.NotNull(CadUtil.GetRecordDataFromNamedDictionary("HC_BOM_DIC", "10", host));
        Assert.Null(CadUtil.GetRecordDataFromNamedDictionary("HC_BOM_DIC", "9", host));

        bom.Remove("10");

        Assert.Null(bom["10"]);
        Assert.Equal(3, Sample.References(host, "GB-MXB").Length);
        Assert.Null(CadUtil.GetRecordDataFromNamedDictionary("HC_BOM_DIC", "10", host));
        // Reloading from the drawing proves that the removal and the second paper's row 9 were
        // written to it, not just held in memory.
        db.Load();
        Assert.Equal(new[] { "1", "2", "3" }, db[0].Bom.SerialNumbers);
        Assert.Equal(new[] { "1", "2", "9" }, db[1].Bom.SerialNumbers);
    }

    [Fact]
    public void Edited_cells_reach_the_row_record_the_main_paper_copy_and_the_attributes()
    {
        var (_, db) = Sample.Open();
        var row = db[0].Bom["2"];

        row["名称"] = "上箱盖";
        row["热处理"] = "时效";
        // Update pushes the edits into the drawing, and the name attribute then carries the BOM
        // width factor 0.667.
        db.Update();

        var reference = Sample.References(db.InternalDatabase, "GB-MXB")[1];
        var name = Sample.Attributes(reference)["名称"];
        Assert.Equal(("上箱盖", 0.667), (name.TextString, name.WidthFactor));
        var copy = CadUtil.GetRecordIdFromNamedDictionary("HC_BOM_DIC", "2", db.InternalDatabase);
        Assert.Contains(Sample.Get<Xrecord>(copy).GetXDataForApplication("HC_BOMRECORDER"), v => (v.Value as string) == "时效");
        db.Load();
        // The untouched 材料 cell survives the reload, so editing some cells of a row leaves the
        // others intact.
        Assert.Equal(("上箱盖", "时效", "HT200"), (db[0].Bom["2"]["名称"], db[0].Bom["2"]["热处理"], db[0].Bom["2"]["材料"]));
    }

    [Fact]
    public void Row_XData_pairs_each_header_with_its_value_and_reads_back()
    {
        var data = CadUtil.MakeXDataForBomRow(new[] { "序号", "名称" }, new Dictionary<string, string> { ["序号"] = "7" }).AsArray();

        // Each header is preceded by an even counter and each value by the next odd one. A header
        // missing from the dictionary gets an empty value.
        Assert.Equal(new object[] { "HC_BOMRECORDER", 0, "序号", 1, "7", 2, "名称", 3, "" }, data.Select(v => v.Value));
        var record = new Xrecord { XData = new ResultBuffer(data) };
        var host = new Solvania.Gscad.DatabaseServices.Database(true, false);
        var row = new BomRow { RowId = Sample.Get<DBDictionary>(host.NamedObjectsDictionaryId).SetAt("7", record) };
        ((ILoadable)row).Load();
        Assert.Equal(("7", ""), (row["序号"], row["名称"]));

        record.XData = new ResultBuffer(new TypedValue(1001, "HC_BOMRECORDER"), new TypedValue(1000, "序号"), new TypedValue(1070, 1),
            new TypedValue(1000, "7"), new TypedValue(1070, 1));
        // Here the counters run 1, 1 instead of 0, 1, so Load refuses the buffer with a plain
        // Exception.
        Assert.Throws<Exception>(() => ((ILoadable)new BomRow { RowId = record.ObjectId }).Load());
    }

    [Fact]
    public void Header_names_come_from_the_body_block_else_from_the_install_template()
    {
        var (_, db) = Sample.Open(load: false);
        var host = db.InternalDatabase;
        var body = Sample.Get<BlockTableRecord>(Sample.Get<BlockTable>(host.BlockTableId)["GB-MXB"]);
        var extra = new AttributeDefinition { Tag = "图号", TextString = "" };
        // The extra attribute carries order value 10 under HC_XDATA_ORDER. It lands after the
        // eight standard headers and before the five appended ones.
        extra.XData = new ResultBuffer(new TypedValue(1001, "HC_XDATA_ORDER"), new TypedValue(1070, (short)10), new TypedValue(1000, "10"));
        body.AppendEntity(extra);
        string[] expected = { "序号", "是否出图", "代号", "名称", "数量", "材料", "重量", "备注" };
        string[] appended = { "单位", "热处理", "表面处理", "零件类型", "显示状态" };

        db.Load();
        Assert.Equal(expected.Append("图号").Concat(appended), ((Bom)db[0].Bom).HeaderNames);

        var group = Sample.Get<Group>(((Paper)db[0]).PaperGroupId);
        // Erasing the paper group's extension dictionary removes the body-block source. The header
        // list then falls back to the template, without the extra 图号.
        Sample.Get<DBDictionary>(group.ExtensionDictionary).Erase();
        db.Load();
        Assert.Equal(expected.Concat(appended), ((Bom)db[0].Bom).HeaderNames);
    }

    [Theory]
    [InlineData(ArrangementType.Default, 1, "410,76 410,83 410,90", 1)]
    [InlineData(ArrangementType.EqualRows, 2, "410,76 410,83 230,20", 2)]
    [InlineData(ArrangementType.FixedRows, 1, "410,76 230,20 50,20", 3)]
    public void Rearrange_fills_columns_left_of_the_title_in_natural_order(ArrangementType type, int fixedCount, string positions, int headers)
    {
        var (_, db) = Sample.Open();
        var arrangement = db[0].Bom.Arrangement;
        arrangement.ArrangementType = type;
        arrangement.FixedCount = fixedCount;

        arrangement.Rearrange();

        var host = db.InternalDatabase;
        // Sorting on the serial number text works here only because every serial number is a
        // single digit.
        var rows = Sample.References(host, "GB-MXB").OrderBy(r => Sample.Attributes(r)["序号"].TextString);
        Assert.Equal(positions, string.Join(" ", rows.Select(r => $"{r.Position.X},{r.Position.Y}")));
        Assert.Equal(headers, Sample.References(host, "GB-MXB$INVTITLE").Length);
    }

    [Fact]
    public void Equal_rows_leave_no_column_empty()
    {
        var (_, db) = Sample.Open();
        var bom = db[0].Bom;
        bom.Add("4");
        bom.Arrangement.ArrangementType = ArrangementType.EqualRows;
        bom.Arrangement.FixedCount = 3;

        bom.Arrangement.Rearrange();

        // Four rows with a count of three fit two to a column, so two columns and two headers are
        // used and no third column is left empty.
        Assert.Equal(2, Sample.References(db.InternalDatabase, "GB-MXB$INVTITLE").Length);
    }

    [Fact]
    public void Default_arrangement_wraps_rows_that_do_not_fit_above_the_title()
    {
        var (_, db) = Sample.Open();
        var bom = db[0].Bom;
        for (var i = 4; i <= 40; i++) bom.Add(i.ToString());
        // Without the secondary header, the second column starts at y 10 instead of 20.
        bom.Arrangement.HasSecondaryHeader = false;

        bom.Arrangement.Rearrange();

        var rows = Sample.References(db.InternalDatabase, "GB-MXB").ToDictionary(r => Sample.Attributes(r)["序号"].TextString, r => r.Position);
        // Rows climb 7 units from y 76, so row 31 lands at 76 + 30 × 7 = 286, the last one that
        // fits. Row 32 wraps to x 230, and row 40 sits at 10 + 8 × 7 = 66.
        Assert.Equal(new Point3d(410, 286, 0), rows["31"]);
        Assert.Equal(new Point3d(230, 10, 0), rows["32"]);
        Assert.Equal(new Point3d(230, 59, 0), rows["39"]);
        Assert.Equal(new Point3d(230, 66, 0), rows["40"]);
        // Even with two columns only one header reference is expected, since the secondary header
        // is off.
        Assert.Single(Sample.References(db.InternalDatabase, "GB-MXB$INVTITLE"));
    }

    [Fact]
    public void Serial_numbers_follow_natural_order()
    {
        var numbers = new[] { "10", "2", "1a", "B3", "b12", "01" };

        // Digit runs compare as numbers and letters ignore case, so 2 comes before 10 and B3
        // before b12.
        Assert.Equal(new[] { "01", "1a", "2", "10", "B3", "b12" }, numbers.OrderBy(n => n, new NaturalCompare()));
    }
}
