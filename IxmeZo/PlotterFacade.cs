/*
 * Picks one plotter for the given plot infos and forwards plotting, the progress-dialog flag and
 * hook registration to it. When not plotting to file it builds a physical plotter. Otherwise an
 * extension of .pdf, matched ignoring case, gives a PDF plotter, and any other extension gives a
 * file plotter. Only the property for the chosen kind is set; the other two stay null.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo;

[ClassInterface(ClassInterfaceType.None)]
[Guid("CD5D2383-9F50-44F5-B998-CF837E8B15D1")]
[ComVisible(true)]
public class PlotterFacade : IPlotterFacade
{
    /// <summary>
    /// Holds the same object as the one non-null typed property, typed as the shared base that the
    /// forwarding members call.
    /// </summary>
    private readonly PlotterBase _currentPlotter;

    internal PlotterFacade(IEnumerable<(IPaper, PlotInfo)> plotInfos, IDatabase database, bool isPlotToFile, string fileExtension)
    {
        if (!isPlotToFile)
        {
            var physicalPlotter = new PhysicalPlotter(plotInfos, database);
            PhysicalPlotter = physicalPlotter;
            _currentPlotter = physicalPlotter;
        }
        else
        {
            if (string.Equals(fileExtension, ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                var pdfPlotter = new PdfPlotter(plotInfos, database, fileExtension);
                PdfPlotter = pdfPlotter;
                _currentPlotter = pdfPlotter;
            }
            else
            {
                var filePlotter = new FilePlotter(plotInfos, database, fileExtension);
                FilePlotter = filePlotter;
                _currentPlotter = filePlotter;
            }
        }
    }

    public IPhysicalPlotter PhysicalPlotter { get; }
    public IFilePlotter FilePlotter { get; }
    public IPdfPlotter PdfPlotter { get; }

    public void Plot()
    {
        _currentPlotter.Plot();
    }

    public bool IsShowProgressDialog
    {
        get => _currentPlotter.IsShowProgressDialog;
        set => _currentPlotter.IsShowProgressDialog = value;
    }

    public void AddPlotAop(IPlotAop plotAop)
    {
        _currentPlotter.AddPlotAop(plotAop);
    }

    public void RemovePlotAop(IPlotAop plotAop)
    {
        _currentPlotter.RemovePlotAop(plotAop);
    }
}
