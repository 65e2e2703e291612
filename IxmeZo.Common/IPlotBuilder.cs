/*
 * Collects plot settings for a drawing, then turns them into a plotter. Device, plot style, line
 * weight and transparency apply to the whole drawing, and their setters return the builder so
 * calls chain; paper size, origin, centring and scale are set per sheet by paper name and return
 * nothing.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// Sets up the plot of every sheet of a drawing, then builds the plotter.
/// </summary>
[ComVisible(true)]
public interface IPlotBuilder
{
    IPlotBuilder SetDeviceName(string device);

    string GetDeviceName();

    IPlotBuilder SetPlotStyleName(string plotStyle);

    string GetPlotStyleName();

    IPlotBuilder SetPlotLineWeights(bool isPlotLineWeights);

    bool IsPlotLineWeights();

    IPlotBuilder SetPlotTransparency(bool isPlotTransparency);

    bool IsPlotTransparency();

    string[] PaperSizeNames { get; }

    IAutoFitResult[] AutoFitResult { get; }

    /// <summary>
    /// Comes last in a chain: the returned facade holds only the plotter that matches the device
    /// set.
    /// </summary>
    IPlotterFacade Build(bool tryToPlotToFile);

    void SetPaperSizeName(string paperSize, string paperName);

    string GetPaperSizeName(string paperName);

    void SetPlotOrigin(double x, double y, string paperName);

    double[] GetPlotOrigin(string paperName);

    void SetCentralPlot(string paperName);

    bool IsCentralPlot(string paperName);

    void SetScaleFitToPaper(string paperName);

    bool IsScaleFitToPaper(string paperName);

    void SetPlotScale(double scale, string paperName);

    double GetPlotScale(string paperName);
}
