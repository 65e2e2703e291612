using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// Hooks a plotter calls before and after it plots.
/// </summary>
[ComVisible(true)]
public interface IPlotAop
{
    void BeforePlot(IDatabase database);

    void AfterPlot(IDatabase database);
}
