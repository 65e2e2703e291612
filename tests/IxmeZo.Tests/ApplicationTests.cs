/*
 * Exercises the application entry points: opening a drawing file or wrapping the host's working
 * drawing, choosing the edition from the install folder layout, and dumping the loaded model to
 * JSON. Each test builds its own Application, so no drawing is shared between tests. The tests
 * that open a file work on a fresh copy of the sample drawing.
 */
using IxmeZo;
using IxmeZo.Extension;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Solvania.Gscad.DatabaseServices;
using HostDatabase = Solvania.Gscad.DatabaseServices.Database;

public class ApplicationTests
{
    [Fact]
    public void OpenDatabase_picks_the_Standard_edition_and_Quit_releases_the_drawing()
    {
        var app = new Application();

        var db = app.OpenDatabase(Sample.Copy());

        Assert.IsType<IxmeZo.Standard.Database>(db);
        Assert.Same(db, app.Database);
        Assert.Same(app, ((IxmeZo.Standard.Database)db).Application);
        var host = db.InternalDatabase;
        // Quit on a drawing opened from a file releases the host drawing, which is why its block
        // table id no longer reads as valid afterwards.
        app.Quit();
        Assert.Null(app.Database);
        Assert.False(host.BlockTableId.IsValid);
        // A second Quit, with nothing attached, must not throw.
        app.Quit();
    }

    [Fact]
    public void AttachActiveDocument_wraps_the_working_drawing_and_Quit_leaves_it_to_the_host()
    {
        // AutoDelete is off so the drawing outlives the wrapper. The final assertion relies on
        // Quit detaching from it without disposing it.
        var working = new HostDatabase(false, true) { AutoDelete = false };
        working.ReadDwgFile(Sample.Copy(), FileOpenMode.OpenForReadAndReadShare, false, null);
        HostApplicationServices.WorkingDatabase = working;
        var app = new Application();

        app.AttachActiveDocument();
        app.Database.Load();

        Assert.Same(working, app.Database.InternalDatabase);
        Assert.Equal(2, app.Database.PaperCount);
        app.Quit();
        Assert.Null(app.Database);
        Assert.True(working.BlockTableId.IsValid);
    }

    [Fact]
    public void A_failed_open_leaves_no_drawing_attached()
    {
        var app = new Application();
        app.OpenDatabase(Sample.Copy());

        // The first open succeeded, yet the failed second open must not leave that earlier drawing
        // attached.
        Assert.ThrowsAny<IOException>(() => app.OpenDatabase("/nonexistent/drawing.dwg"));
        Assert.Null(app.Database);
    }

    [Fact]
    public void An_install_without_an_edition_folder_holding_a_GRX_folder_is_refused()
    {
        var install = Directory.CreateTempSubdirectory("install-").FullName;
        var host = new HostDatabase(true, false);

        Assert.Throws<ArgumentException>(() => DatabaseFactory.Create(install, host));
        // A folder such as bin inside the edition folder is not enough. Only once grx2026 exists
        // is the Standard edition chosen.
        Directory.CreateDirectory(Path.Combine(install, "standard", "bin"));
        Assert.Throws<ArgumentException>(() => DatabaseFactory.Create(install, host));
        Directory.CreateDirectory(Path.Combine(install, "standard", "grx2026"));
        Assert.IsType<IxmeZo.Standard.Database>(DatabaseFactory.Create(install, host));
    }

    [Fact]
    public void Each_model_type_dumps_to_JSON()
    {
        var (_, db) = Sample.Open();
        var paper = db[0];

        Assert.Equal("{\"模数\":\"2\",\"齿数\":\"40\"}", paper.Csl.Dump());
        Assert.Equal("{\"底图总号\":\"D-001\",\"签字\":\"\"}", paper.Fjl.Dump());
        Assert.Equal("{\"代号\":\"GX-01\"}", paper.Dhl.Dump());
        Assert.Equal("齿轮箱", JObject.Parse(paper.Title.Dump())["图样名称"]);
        Assert.Equal(13, JObject.Parse(paper.Frame.Dump()).Count);
        Assert.Equal("螺栓 M10x40", JArray.Parse(paper.Bom.Dump())[2]["名称"]);
        Assert.Equal("GX-01-02", JObject.Parse(paper.Bom[1].Dump())["代号"]);
        var json = JObject.Parse(paper.Dump());
        // Properties come out in this order, with the geometry first and the model blocks after
        // it.
        Assert.Equal(new[] { "Name", "Position", "LeftBottomPoint", "RightTopPoint", "Frame", "Title", "Csl", "Fjl", "Dhl", "Bom" },
            json.Properties().Select(p => p.Name));
        // The second paper has no parameter block, so its Csl dumps as JSON null instead of being
        // dropped.
        Assert.Equal(JTokenType.Null, JObject.Parse(db[1].Dump())["Csl"].Type);
        var all = JObject.Parse(db.Dump());
        Assert.Equal(("3.0", true, 2), ((string)all["JxVersion"], (bool)all["HasLoaded"], ((JArray)all["Papers"]).Count));
    }

    [Fact]
    public void A_camel_case_resolver_renames_the_declared_properties_but_not_field_names()
    {
        var (_, db) = Sample.Open();
        var settings = new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() };

        var json = JObject.Parse(db.Dump(settings));

        // The resolver renames declared properties. Dictionary-style field names, such as the
        // title and BOM keys below, keep their original spelling.
        Assert.Equal(new[] { "filePath", "jxVersion", "hasLoaded", "papers" }, json.Properties().Select(p => p.Name));
        var paper = json["papers"][0];
        Assert.Equal(2.0, (double)json["papers"][1]["frame"]["scale"]);
        Assert.Equal("张三", (string)paper["title"]["设计"]);
        Assert.Equal("1", (string)paper["bom"][0]["序号"]);
        // After the second dump with the same settings there are still nine converters, so reusing
        // settings does not pile up converters.
        db.Dump(settings);
        Assert.Equal(9, settings.Converters.Count);
    }
}
