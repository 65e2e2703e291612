using System;
using System.IO;
using System.Windows.Forms;
using SyncServer2;

// Copies the sample folder beside this program into the target folder named on the command line,
// with CopyFolder for the tree and DoCopy for one file, while a loading form is shown.
if (args.Length != 1)
{
    Console.Error.WriteLine("usage: SyncServer2.Example <target folder>");
    return 2;
}

var target = Path.GetFullPath(args[0]);
var sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample");
var splash = new SplashScreenManager(new Form { Text = "Loading", Width = 240, Height = 80 });
splash.ShowLoading();

new CopyFileorFolder().CopyFolder(sample, target);
Directory.CreateDirectory(Path.Combine(target, "single"));
var copied = CopyFileorFolder.DoCopy(Path.Combine(sample, "readme.txt"), Path.Combine(target, "single"));

splash.CloseWaitForm();
foreach (var file in Directory.GetFiles(target, "*", SearchOption.AllDirectories))
{
    Console.WriteLine("copied: " + file);
}
Console.WriteLine("DoCopy: " + (copied ? "ok" : "failed"));
return copied ? 0 : 1;
