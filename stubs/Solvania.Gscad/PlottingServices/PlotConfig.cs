// Stand-in for the CAD host's plot device configurations: a fixed catalogue of three devices with
// ISO A4 to A0 media (millimetres; the plot file device feeds portrait sheets only, the others take
// both orientations) and the plot style tables.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace Solvania.Gscad.PlottingServices
{
    public enum PlotToFileCapability { NoPlotToFile = 0, PlotToFileAllowed = 1, MustPlotToFile = 2 }

    internal sealed class PlotMedia
    {
        public readonly string CanonicalName, LocalizedName;
        public readonly double Width, Height;

        public PlotMedia(string size, double width, double height)
        {
            CanonicalName = $"iso-{size.ToLowerInvariant()}-{(width > height ? "landscape" : "portrait")}";
            LocalizedName = $"ISO {size} ({width} x {height} mm)";
            (Width, Height) = (width, height);
        }
    }

    /// <summary>
    /// Media smallest first. Margin is the unprintable border on each side in millimetres; a device
    /// with MarginsAsUpperRight gives its printable area's upper right as margins from the page's.
    /// Extension ".pdf" writes PDF files, any other the stand-in's plain plot format.
    /// </summary>
    internal sealed class PlotDevice
    {
        private static readonly PlotMedia[] IsoA = new[] { ("A4", 210.0, 297.0), ("A3", 297.0, 420.0), ("A2", 420.0, 594.0), ("A1", 594.0, 841.0), ("A0", 841.0, 1189.0) }
            .SelectMany(s => new[] { new PlotMedia(s.Item1, s.Item2, s.Item3), new PlotMedia(s.Item1, s.Item3, s.Item2) }).ToArray();

        public static readonly PlotDevice[] All =
        {
            new PlotDevice("PDF Writer.pc3", PlotToFileCapability.MustPlotToFile, ".pdf", IsoA, 0, false),
            new PlotDevice("Plot File.pc3", PlotToFileCapability.MustPlotToFile, ".plt", IsoA.Where(m => m.Height > m.Width).ToArray(), 0, false),
            new PlotDevice("Office Printer.pc3", PlotToFileCapability.PlotToFileAllowed, ".prn", IsoA, 5, true),
        };

        public static readonly string[] ColorDependentStyles = { "Monochrome.ctb", "Grayscale.ctb", "Full Colour.ctb" };

        public static readonly string[] NamedStyles = { "Monochrome.stb", "Office.stb" };

        public readonly string Name, Extension;
        public readonly PlotToFileCapability Capability;
        public readonly PlotMedia[] Media;
        public readonly double Margin;
        public readonly bool MarginsAsUpperRight;

        private PlotDevice(string name, PlotToFileCapability capability, string extension, PlotMedia[] media, double margin, bool marginsAsUpperRight)
        {
            (Name, Capability, Extension, Media, Margin, MarginsAsUpperRight) = (name, capability, extension, media, margin, marginsAsUpperRight);
        }

        /// <summary>
        /// Names ignore case; null for an unknown device.
        /// </summary>
        public static PlotDevice Find(string name) => All.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));

        public static PlotDevice Of(PlotSettings settings) => Find(settings.PlotConfigurationName) ?? throw new InvalidOperationException("No plot device: " + settings.PlotConfigurationName);

        public static string FindStyle(string name) =>
            ColorDependentStyles.Concat(NamedStyles).FirstOrDefault(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));

        public PlotMedia FindMedia(string canonicalName) => Media.FirstOrDefault(m => m.CanonicalName == canonicalName);

        public PlotMedia GetMedia(string canonicalName) =>
            FindMedia(canonicalName) ?? throw new ArgumentException($"{Name} has no media {canonicalName}", nameof(canonicalName));
    }

    public class PlotConfigInfo
    {
        internal PlotConfigInfo(string deviceName) => DeviceName = deviceName;

        public string DeviceName { get; }
    }

    public class MediaBounds
    {
        public Point2d PageSize { get; set; }

        public Point2d LowerLeftPrintableArea { get; set; }

        public Point2d UpperRightPrintableArea { get; set; }
    }

    public class PlotConfig
    {
        private readonly PlotDevice _device;
        private bool _isPlotToFile;

        internal PlotConfig(PlotDevice device)
        {
            _device = device;
            _isPlotToFile = device.Capability == PlotToFileCapability.MustPlotToFile;
        }

        public string DeviceName => _device.Name;

        public PlotToFileCapability PlotToFileCapability => _device.Capability;

        public string DefaultFileExtension => _device.Extension;

        public StringCollection CanonicalMediaNames => PlotConfigManager.Strings(_device.Media.Select(m => m.CanonicalName));

        /// <summary>
        /// Changes only on a device that allows plotting to file.
        /// </summary>
        public bool IsPlotToFile
        {
            get => _isPlotToFile;
            set => _isPlotToFile = value == _isPlotToFile || PlotToFileCapability == PlotToFileCapability.PlotToFileAllowed
                ? value : throw new InvalidOperationException(DeviceName + " cannot change whether it plots to file");
        }

        public string GetLocalMediaName(string canonicalName) => _device.GetMedia(canonicalName).LocalizedName;

        public MediaBounds GetMediaBounds(string canonicalName)
        {
            var media = _device.GetMedia(canonicalName);
            var margin = _device.Margin;
            return new MediaBounds
            {
                PageSize = new Point2d(media.Width, media.Height),
                LowerLeftPrintableArea = new Point2d(margin, margin),
                UpperRightPrintableArea = _device.MarginsAsUpperRight ? new Point2d(margin, margin) : new Point2d(media.Width - margin, media.Height - margin),
            };
        }
    }

    public static class PlotConfigManager
    {
        public static ReadOnlyCollection<PlotConfigInfo> Devices => PlotDevice.All.Select(d => new PlotConfigInfo(d.Name)).ToList().AsReadOnly();

        public static StringCollection ColorDependentPlotStyles => Strings(PlotDevice.ColorDependentStyles);

        public static StringCollection NamedPlotStyles => Strings(PlotDevice.NamedStyles);

        public static PlotConfig CurrentConfig { get; private set; }

        /// <summary>
        /// Names ignore case; an unknown device is refused.
        /// </summary>
        public static PlotConfig SetCurrentConfig(string deviceName) =>
            CurrentConfig = new PlotConfig(PlotDevice.Find(deviceName) ?? throw new ArgumentException("Unknown plot device: " + deviceName, nameof(deviceName)));

        internal static StringCollection Strings(System.Collections.Generic.IEnumerable<string> values)
        {
            var strings = new StringCollection();
            strings.AddRange(values.ToArray());
            return strings;
        }
    }
}
