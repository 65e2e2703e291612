using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The COM entry: attaches to or opens one drawing at a time.
/// </summary>
[ComVisible(true)]
public interface IApplication
{
    /// <summary>
    /// The CAD install folder: the parent of the host executable's folder.
    /// </summary>
    string InstallPath { get; }

    IDatabase Database { get; }

    void AttachActiveDocument();

    IDatabase OpenDatabase(string filePath);

    void Quit();

    IPlotBuilder CreatePlotBuilder();
}
