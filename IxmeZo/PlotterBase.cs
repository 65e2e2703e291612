/*
 * Base for plotters that hold paper and plot-info pairs with their database, plus a list of hooks
 * called before and after plotting. Derived classes implement Plot and can call BeforePlot and
 * AfterPlot; hooks run in the order they were added.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo;
[ComVisible(false)]
public abstract class PlotterBase
{
    private readonly List<IPlotAop> _plotAopList = [];

    protected readonly List<(IPaper, PlotInfo)> PlotInfoList;
    protected readonly IDatabase Database;

    internal PlotterBase(IEnumerable<(IPaper, PlotInfo)> plotInfos, IDatabase database)
    {
        // Copies the sequence once, so a deferred source is enumerated here.
        PlotInfoList = new List<(IPaper, PlotInfo)>(plotInfos);
        Database = database;
    }

    protected internal bool IsShowProgressDialog { get; set; }

    protected internal abstract void Plot();

    protected void BeforePlot()
    {
        _plotAopList.ForEach(x => x.BeforePlot(Database));
    }

    protected void AfterPlot()
    {
        _plotAopList.ForEach(x => x.AfterPlot(Database));
    }

    protected internal void AddPlotAop(IPlotAop plotAop)
    {
        // A hook already in the list is ignored, so each runs at most once per phase.
        if(_plotAopList.Contains(plotAop))
            return;
        _plotAopList.Add(plotAop);
    }

    protected internal void RemovePlotAop(IPlotAop plotAop)
    {
        _plotAopList.Remove(plotAop);
    }
}
