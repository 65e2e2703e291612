/*
 * Reads plotter device names, and the color-dependent and named plot style names merged without
 * case-insensitive duplicates, from PlotConfigManager on every access.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo
{
    [ComVisible(false)]
    public static class PlotUtil
    {
        public static string[] DeviceNames => PlotConfigManager.Devices.Cast<PlotConfigInfo>().Select(p => p.DeviceName).ToArray();

        public static string[] PlotStyleNames => PlotConfigManager.ColorDependentPlotStyles.Cast<string>()
            .Concat(PlotConfigManager.NamedPlotStyles.Cast<string>())
            .Distinct(System.StringComparer.InvariantCultureIgnoreCase)
            .ToArray();
    }
}
