/*
 * Exercises plotting on copies of the sample drawing. Application.CreatePlotBuilder checks the
 * drawing's state, and PlotBuilder picks a device and fits or overrides each paper's settings.
 * Build then turns the builder into a facade whose physical, file or PDF plotter writes the
 * output, and PdfSharpMerger joins separate PDFs into one. Most tests open a fresh copy through
 * Sample.Open, chain builder setters, then plot and inspect console output or the files written
 * beside the drawing. Per-paper setters take the paper name last; style, line weight and
 * transparency are read back without one.
 */
using IxmeZo;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.PlottingServices;

public class PlotTests
{
    /// <summary>
    /// The three host devices; the device-name test expects PlotUtil.DeviceNames in exactly this
    /// order.
    /// </summary>
    private const string Pdf = "PDF Writer.pc3", PlotFile = "Plot File.pc3", Printer = "Office Printer.pc3";

    [Fact]
    public void CreatePlotBuilder_needs_a_loaded_drawing_with_papers()
    {
        var app = new Application();
        // Each stage clears one precondition so the next message can surface: no database, then an
        // opened but unloaded one, then a loaded one without papers.
        Assert.Equal("Database is null", Assert.Throws<InvalidOperationException>(app.CreatePlotBuilder).Message);
        app.OpenDatabase(Sample.Copy());
        Assert.Equal("Database is not loaded", Assert.Throws<InvalidOperationException>(app.CreatePlotBuilder).Message);
        // The host's working database is replaced with a fresh Database before attaching; the
        // assertion below expects the database loaded after this to report no paper.
        HostApplicationServices.WorkingDatabase = new Database(true, false);
        app.AttachActiveDocument();
        app.Database.Load();
        Assert.Equal("Database has no paper", Assert.Throws<InvalidOperationException>(app.CreatePlotBuilder).Message);
    }

    [Fact]
    public void The_device_and_plot_style_names_are_the_hosts()
    {
        // The array comparison is order-sensitive, while the style names are only checked for
        // membership.
        Assert.Equal(new[] { Pdf, PlotFile, Printer }, PlotUtil.DeviceNames);
        Assert.Contains("Monochrome.ctb", PlotUtil.PlotStyleNames);
        Assert.Contains("Office.stb", PlotUtil.PlotStyleNames);
    }

    [Fact]
    public void SetDeviceName_fits_each_paper_exactly_rotated_to_the_nearest_larger_paper_or_not_at_all()
    {
        // Opened without loading so the frame data can be edited before Load reads it.
        var (_, db) = Sample.Open(load: false);
        // Stretches the A3-2 frame, so in every list below its result is Unknown with an A4 name.
        SetFrameLength(db.InternalDatabase, "A3-2", "2000");
        db.Load();
        var builder = new PlotBuilder(db);

        // Joins each paper's match result and size name; SetDeviceName returns the builder, so
        // AutoFitResult reflects the device just set.
        string Fits(string device) => string.Join(", ", builder.SetDeviceName(device).AutoFitResult.Select(r => $"{r.MatchResult} {r.PaperSizeName}"));

        // The PDF device matches A3 landscape; the plot file device matches A3 only as 297 x 420,
        // i.e. rotated; the printer falls back to the nearest larger A2 as MayberMatch.
        Assert.Equal("ExactMatch ISO A3 (420 x 297 mm), Unknown ISO A4 (210 x 297 mm)", Fits(Pdf));
        Assert.Equal("ExactMatch ISO A3 (297 x 420 mm), Unknown ISO A4 (210 x 297 mm)", Fits(PlotFile));
        Assert.Equal("MayberMatch ISO A2 (594 x 420 mm), Unknown ISO A4 (210 x 297 mm)", Fits(Printer));
        // The last SetDeviceName call decides the current device.
        Assert.Equal(Printer, builder.GetDeviceName());
        // PaperSizeNames lists every size of the current device, not only the fitted ones.
        Assert.Contains("ISO A0 (841 x 1189 mm)", builder.PaperSizeNames);
    }

    [Fact]
    public void Each_paper_keeps_its_own_size_origin_centring_and_scale()
    {
        var (app, _) = Sample.Open();
        // The style is given in another case and reads back as Monochrome.ctb on the last line, so
        // the lookup ignores case and keeps the host's spelling.
        var builder = app.CreatePlotBuilder().SetDeviceName(Printer).SetPlotStyleName("monochrome.CTB").SetPlotLineWeights(true).SetPlotTransparency(true);

        // Only A3-2 gets A1; A3-1 keeps the printer's auto-fitted A2.
        builder.SetPaperSizeName("ISO A1 (841 x 594 mm)", "A3-2");
        builder.SetPlotOrigin(10, 20, "A3-1");
        builder.SetCentralPlot("A3-2");
        builder.SetPlotScale(4, "A3-1");

        Assert.Equal(("ISO A2 (594 x 420 mm)", "ISO A1 (841 x 594 mm)"), (builder.GetPaperSizeName("A3-1"), builder.GetPaperSizeName("A3-2")));
        Assert.Equal(new[] { 10.0, 20 }, builder.GetPlotOrigin("A3-1"));
        Assert.Equal((false, true), (builder.IsCentralPlot("A3-1"), builder.IsCentralPlot("A3-2")));
        // A3-2 still reports 2, the scale the sample drawing gives that paper.
        Assert.Equal((4.0, 2.0), (builder.GetPlotScale("A3-1"), builder.GetPlotScale("A3-2")));
        builder.SetScaleFitToPaper("A3-2");
        Assert.Equal((false, true), (builder.IsScaleFitToPaper("A3-1"), builder.IsScaleFitToPaper("A3-2")));
        Assert.Equal(("Monochrome.ctb", true, true), (builder.GetPlotStyleName(), builder.IsPlotLineWeights(), builder.IsPlotTransparency()));
    }

    [Fact]
    public void Unknown_devices_styles_papers_and_sizes_are_refused()
    {
        var (app, _) = Sample.Open();
        var builder = app.CreatePlotBuilder();

        // An empty name raises ArgumentNullException; Assert.Throws needs the exact type, so this
        // differs from the unknown-name case.
        Assert.Throws<ArgumentNullException>(() => builder.SetDeviceName(""));
        Assert.Throws<ArgumentException>(() => builder.SetDeviceName("Nope.pc3"));
        builder.SetDeviceName(Pdf);
        Assert.Throws<ArgumentException>(() => builder.SetPlotStyleName("nope.ctb"));
        // A3-9 is not a paper of the sample drawing.
        Assert.Throws<ArgumentException>(() => builder.SetPlotOrigin(0, 0, "A3-9"));
        Assert.Throws<ArgumentNullException>(() => builder.SetCentralPlot(null));
        // Letter is not in the PDF device's size list chosen on the line above.
        Assert.Throws<ArgumentException>(() => builder.SetPaperSizeName("Letter", "A3-1"));
    }

    [Fact]
    public void Plotting_to_a_device_sends_each_paper_with_its_copies()
    {
        var (app, _) = Sample.Open();
        // Build(false) gives a physical plotter only, hence FilePlotter is null below.
        var plotter = app.CreatePlotBuilder().SetDeviceName(Printer).Build(false);
        var output = new StringWriter();
        var console = Console.Out;
        // Captures console output; the finally block restores it even if Plot throws.
        Console.SetOut(output);

        // A copy count of zero is rejected.
        Assert.Throws<ArgumentOutOfRangeException>(() => plotter.PhysicalPlotter.NumberOfCopies = 0);
        plotter.PhysicalPlotter.NumberOfCopies = 3;
        try { plotter.Plot(); } finally { Console.SetOut(console); }

        Assert.Null(plotter.FilePlotter);
        // Two papers, so exactly two output lines mention 3 copies.
        Assert.Equal(2, output.ToString().Split('\n').Count(l => l.Contains("3 copies")));
    }

    [Fact]
    public void Plotting_to_files_names_them_by_the_format_and_calls_the_hooks()
    {
        var (app, db) = Sample.Open();
        var facade = app.CreatePlotBuilder().SetDeviceName(PlotFile).Build(true);
        var plotter = facade.FilePlotter;
        var hooks = new Hooks();
        // The same hook is added twice, yet the calls read one before and one after, so a
        // duplicate adds no second call.
        facade.AddPlotAop(hooks);
        facade.AddPlotAop(hooks);
        facade.IsShowProgressDialog = true;

        // Empties a title field on the first paper so the default after the colon in the format is
        // used.
        db[0].Title["设计"] = "";
        // ${###} is a three-digit counter, giving 001 and 002 for the two papers.
        plotter.FileNameFormat = "${图样代号}-${设计:无}-${###}";
        facade.Plot();

        var folder = Path.GetDirectoryName(db.FilePath);
        // Files land in the drawing's folder with the .plt extension.
        Assert.Equal(new[] { "GX-01-无-001.plt", "GX-02-李四-002.plt" }.Select(f => Path.Combine(folder, f)), plotter.OutputFiles);
        Assert.All(plotter.OutputFiles, f => Assert.True(File.Exists(f)));
        Assert.Equal("before after ", hooks.Calls);
        facade.RemovePlotAop(hooks);
        plotter.FileNameFormat = "${nope}";
        // After RemovePlotAop the failing plot leaves Calls unchanged.
        var error = Assert.Throws<BadTokenException>(facade.Plot);
        Assert.Equal("Bad token of 'nope', the valid tokens was: '图样名称,图样代号,材料,比例,设计,日期,filename,#{1,n}'", error.Message);
        Assert.Equal("before after ", hooks.Calls);
    }

    [Fact]
    public void Plotting_to_PDF_merges_the_papers_with_a_bookmark_each_or_writes_one_file_per_paper()
    {
        var (app, db) = Sample.Open();
        var facade = app.CreatePlotBuilder().SetDeviceName(Pdf).Build(true);
        var plotter = facade.PdfPlotter;
        var folder = Path.GetDirectoryName(db.FilePath);
        plotter.OutputFilePath = Path.Combine(folder, "book.pdf");

        facade.Plot();

        var merged = PdfReader.Open(plotter.OutputFilePath, PdfDocumentOpenMode.Import);
        Assert.Equal(2, merged.PageCount);
        // Bookmarks are named after the output file's base name plus _# and the page number.
        Assert.Equal(new[] { "book_#1", "book_#2" }, merged.Outlines.Select(o => o.Title));
        // 420 mm / 25.4 * 72 = 1190.55 points, the long side of A3.
        Assert.Equal(1190.55, merged.Pages[0].Width.Point, 2);

        // With merging off, one file per paper is written as book_1.pdf and book_2.pdf.
        plotter.IsMergePdf = false;
        facade.Plot();
        Assert.Equal(new[] { "book_1.pdf", "book_2.pdf" }.Select(f => Path.Combine(folder, f)), plotter.OutputFiles);
        Assert.Equal(1, PdfReader.Open(plotter.OutputFiles[1], PdfDocumentOpenMode.Import).PageCount);
    }

    [Fact]
    public void The_PDF_merger_refuses_missing_duplicate_and_other_files_and_bookmarks_pages_in_order()
    {
        var folder = Directory.CreateTempSubdirectory("merge-").FullName;
        // Saves a PDF of the given number of blank pages into the temporary folder.
        string Write(string name, int pages)
        {
            var document = new PdfDocument();
            for (var i = 0; i < pages; i++) document.AddPage();
            var path = Path.Combine(folder, name);
            document.Save(path);
            return path;
        }

        var merger = new PdfSharpMerger();
        var first = Write("a.pdf", 2);
        File.WriteAllText(Path.Combine(folder, "c.txt"), "");
        // Three titles for two pages: only a1 and a2 survive, so extra titles are dropped.
        merger.Add(first, "a1", "a2", "a3");
        // One title for two pages: the second page of b.pdf gets no bookmark.
        merger.Add(Write("b.pdf", 2), "b1");
        Assert.Contains("already", Assert.Throws<ArgumentException>(() => merger.Add(first)).Message);
        Assert.Throws<ArgumentException>(() => merger.Add(Path.Combine(folder, "c.txt")));
        Assert.Throws<ArgumentException>(() => merger.Add(Path.Combine(folder, "missing.pdf")));

        // The first source itself is the target and is read back with all four pages.
        merger.MergeTo(first);

        var merged = PdfReader.Open(first, PdfDocumentOpenMode.Import);
        Assert.Equal(4, merged.PageCount);
        Assert.Equal(new[] { "a1", "a2", "b1" }, merged.Outlines.Select(o => o.Title));
    }

    /// <summary>
    /// Walks the named objects dictionary to the group named after the paper, takes its first
    /// entity as the frame block reference, and edits the HC_FRAME xrecord in its extension
    /// dictionary.
    /// </summary>
    private static void SetFrameLength(Database host, string paperName, string length)
    {
        var groups = Sample.Get<DBDictionary>(Sample.Get<DBDictionary>(host.NamedObjectsDictionaryId).GetAt("ACAD_GROUP"));
        var frame = Sample.Get<BlockReference>(Sample.Get<Group>(groups.GetAt(paperName)).GetAllEntityIds()[0]);
        var data = Sample.Get<Xrecord>(Sample.Get<DBDictionary>(frame.ExtensionDictionary).GetAt("HC_FRAME"));
        var values = data.Data.AsArray();
        // Starts at 1 because each value is matched by the marker string just before it; the value
        // after the marker is replaced as type code 301.
        for (var i = 1; i < values.Length; i++)
            if ((string)values[i - 1].Value == "图幅长L") values[i] = new TypedValue(301, length);
        // Writes the edited array back as the xrecord's data.
        data.Data = new ResultBuffer(values);
    }

    /// <summary>
    /// Records hook calls in order as one string.
    /// </summary>
    private class Hooks : IPlotAop
    {
        public string Calls { get; private set; } = "";

        public void BeforePlot(IDatabase database) => Calls += "before ";

        public void AfterPlot(IDatabase database) => Calls += "after ";
    }
}
