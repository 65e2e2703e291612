using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The plotter a builder made: only the one matching the device is set.
/// </summary>
[ComVisible(true)]
public interface IPlotterFacade
{
    IPhysicalPlotter PhysicalPlotter { get; }

    IFilePlotter FilePlotter { get; }

    IPdfPlotter PdfPlotter { get; }

    bool IsShowProgressDialog { get; set; }

    void Plot();

    void AddPlotAop(IPlotAop plotAop);

    void RemovePlotAop(IPlotAop plotAop);
}
