using IxmeZo;
using IxmeZo.Extension;
using Solvania.Gscad.DatabaseServices;

// The host's part: this program's Bin folder sits in the CAD install stand-in, and with --attach the
// host has the drawing open as its working drawing. The rest is what a COM client script calls.
if (args.Length < 1)
{
    Console.Error.WriteLine("usage: IxmeZo.Example <drawing> [--attach]");
    return 2;
}

IApplication app = new IxmeZo.Application();
IDatabase db;
if (args.Contains("--attach"))
{
    var working = new Database(false, true) { AutoDelete = false };
    working.ReadDwgFile(args[0], FileOpenMode.OpenForReadAndReadShare, false, null);
    HostApplicationServices.WorkingDatabase = working;
    app.AttachActiveDocument();
    db = app.Database;
}
else
{
    db = app.OpenDatabase(args[0]);
}

db.Load();
Console.WriteLine(db.Dump());

db[0].Title["设计"] = "Example";
db.Update();
db.Save();
Console.WriteLine($"saved {db.FilePath}: {db.PaperNames[0]} 设计 = {db[0].Title["设计"]}");

var plotter = app.CreatePlotBuilder().SetDeviceName(PlotUtil.DeviceNames.First(n => n.Contains("PDF"))).Build(true);
plotter.Plot();
Console.WriteLine($"plotted {db.PaperCount} papers to {plotter.PdfPlotter.OutputFilePath}");
app.Quit();
return 0;
