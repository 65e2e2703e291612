// Stand-in for the CAD host's plot info and validator, publish engine and plot progress dialog (no
// window). Each page shows the plot window's outline where the settings place it on the media.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Geometry;

namespace Solvania.Gscad.PlottingServices
{
    public enum MatchingPolicy { MatchDisabled = 1, MatchEnabled = 2 }

    public enum PlotMessageIndex { CancelJobButtonMessage = 4 }

    public class PlotInfo
    {
        public ObjectId Layout { get; set; }

        /// <summary>
        /// Plotted instead of the layout's own settings.
        /// </summary>
        public PlotSettings OverrideSettings { get; set; }

        public PlotSettings ValidatedSettings { get; internal set; }

        public bool IsValidated => ValidatedSettings != null;
    }

    public class PlotInfoValidator
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; } = MatchingPolicy.MatchDisabled;

        /// <summary>
        /// Refuses a plot info without a layout, device or window. A media the device lacks is
        /// refused, or with matching enabled replaced by the smallest the plot fits on.
        /// </summary>
        public void Validate(PlotInfo info)
        {
            var settings = new PlotSettings(true);
            settings.CopyFrom(info.OverrideSettings ?? (info.Layout.IsValid ? info.Layout.Database.Find(info.Layout.Handle.Value) as Layout : null) ?? throw new ArgumentException("The plot info has no layout", nameof(info)));
            var device = PlotDevice.Of(settings);
            if (settings.PlotType != PlotType.Window || !settings.HasWindow) throw new InvalidOperationException("The stand-in plots a window only");
            if (device.FindMedia(settings.CanonicalMediaName) == null && MediaMatchingPolicy != MatchingPolicy.MatchEnabled)
                throw new InvalidOperationException($"{device.Name} has no media {settings.CanonicalMediaName}");
            if (device.FindMedia(settings.CanonicalMediaName) == null)
                settings.CanonicalMediaName = (device.Media.FirstOrDefault(m => new PlotLayout(settings, m).Fits) ?? device.Media.Last()).CanonicalName;
            info.ValidatedSettings = settings;
        }
    }

    public class PlotPageInfo
    {
    }

    /// <summary>
    /// Has no window to show its messages in, and is never cancelled.
    /// </summary>
    public sealed class PlotProgressDialog : IDisposable
    {
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton)
        {
        }

        public int PlotProgressPos { get; set; }

        public bool IsPlotCancelled => false;

        public void OnBeginPlot() => PlotProgressPos = 0;

        public void set_PlotMsgString(PlotMessageIndex index, string message) { }

        public void OnEndPlot() { }

        public void OnBeginSheet() { }

        public void OnEndSheet() { }

        public void Dispose() { }
    }

    public static class PlotFactory
    {
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    /// <summary>
    /// Puts out a document when it ends with pages: to file, one file at the path given (a PDF with
    /// pages of the media's size through PDFsharp, or the stand-in's plain plot format), else a job
    /// report with its copies on the console. End calls with nothing open do nothing, so those in
    /// finally blocks do not hide the error that stopped a plot.
    /// </summary>
    public sealed class PlotEngine : IDisposable
    {
        private readonly List<(PlotSettings Settings, PlotLayout Layout)> _pages = new List<(PlotSettings, PlotLayout)>();
        private PlotDevice _device;
        private string _documentName;
        private int _copies;
        private string _fileName;

        internal PlotEngine()
        {
        }

        public void BeginPlot(PlotProgressDialog progress, object parameters) { }

        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            var device = PlotDevice.Of(Validated(plotInfo));
            if (copies < 1) throw new ArgumentOutOfRangeException(nameof(copies), "At least one copy");
            if (device.Capability == (plotToFile ? PlotToFileCapability.NoPlotToFile : PlotToFileCapability.MustPlotToFile))
                throw new InvalidOperationException($"{device.Name} cannot plot {(plotToFile ? "to file" : "to the device")}");
            if (plotToFile && string.IsNullOrEmpty(fileName)) throw new ArgumentException("Plotting to file needs a file name", nameof(fileName));
            (_device, _documentName, _copies, _fileName) = (device, documentName, copies, plotToFile ? fileName : null);
            _pages.Clear();
        }

        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters)
        {
            var settings = Validated(plotInfo);
            _pages.Add((settings, new PlotLayout(settings)));
        }

        public void BeginGenerateGraphics(object parameters) { }

        public void EndGenerateGraphics(object parameters) { }

        public void EndPage(object parameters) { }

        public void EndDocument(object parameters)
        {
            if (_device != null && _pages.Count > 0) Output();
            _device = null;
            _pages.Clear();
        }

        public void EndPlot(object parameters) { }

        public void Dispose() { }

        private static PlotSettings Validated(PlotInfo plotInfo) =>
            plotInfo?.ValidatedSettings ?? throw new InvalidOperationException("Validate the plot info first");

        private void Output()
        {
            if (_fileName == null)
            {
                var media = string.Join(", ", _pages.Select(p => p.Layout.Media.LocalizedName).Distinct());
                Console.WriteLine($"{_device.Name}: plotted \"{_documentName}\", {_pages.Count} page(s) on {media}, {_copies} {(_copies == 1 ? "copy" : "copies")}");
            }
            else if (_device.Extension == ".pdf") WritePdf();
            else WritePlain();
        }

        private void WritePdf()
        {
            using (var document = new PdfDocument())
            {
                document.Info.Subject = Describe(_pages[0].Settings);
                foreach (var (settings, layout) in _pages)
                {
                    var page = document.AddPage();
                    page.Width = XUnit.FromMillimeter(layout.Media.Width);
                    page.Height = XUnit.FromMillimeter(layout.Media.Height);
                    var pen = new XPen(XColors.Black, Pt(settings.PrintLineweights ? 0.25 : 0.1));
                    using (var graphics = XGraphics.FromPdfPage(page))
                        graphics.DrawRectangle(pen, Pt(layout.Origin.X), Pt(layout.Media.Height - layout.Origin.Y - layout.Size.Y), Pt(layout.Size.X), Pt(layout.Size.Y));
                }

                document.Save(_fileName);
            }
        }

        /// <summary>
        /// A header, then per page its media and the window's place (lower left and size, in
        /// millimetres from the page's lower left) and scale.
        /// </summary>
        private void WritePlain()
        {
            var lines = new List<string> { "gscad-stub-plot 1", "document " + _documentName, "device " + _device.Name, "copies " + _copies };
            foreach (var (settings, layout) in _pages)
            {
                lines.Add($"page {layout.Media.CanonicalName} {N(layout.Media.Width)} {N(layout.Media.Height)}; {Describe(settings)}");
                lines.Add($"window {N(layout.Origin.X)} {N(layout.Origin.Y)} {N(layout.Size.X)} {N(layout.Size.Y)} scale {N(layout.Scale)}");
            }

            File.WriteAllLines(_fileName, lines);
        }

        private string Describe(PlotSettings settings) =>
            $"device {_device.Name}; style {(settings.PlotPlotStyles && settings.CurrentStyleSheet.Length > 0 ? settings.CurrentStyleSheet : "none")}; " +
            $"lineweights {settings.PrintLineweights}; transparency {settings.PlotTransparency}";

        private static double Pt(double millimetres) => XUnit.FromMillimeter(millimetres).Point;

        private static string N(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Where the settings put the plot window on the media, in millimetres; rotating by 90 degrees
    /// turns it counterclockwise.
    /// </summary>
    internal sealed class PlotLayout
    {
        public readonly PlotMedia Media;
        public readonly double FitScale, Scale;
        public readonly Point2d Origin, Size;

        public PlotLayout(PlotSettings settings, PlotMedia media = null)
        {
            var device = PlotDevice.Of(settings);
            Media = media ?? device.GetMedia(settings.CanonicalMediaName);
            var rotated = settings.PlotRotation == PlotRotation.Degrees090;
            var width = settings.WindowMax.X - settings.WindowMin.X;
            var height = settings.WindowMax.Y - settings.WindowMin.Y;
            if (rotated) (width, height) = (height, width);
            var printable = new Point2d(Media.Width - 2 * device.Margin, Media.Height - 2 * device.Margin);
            FitScale = Math.Min(printable.X / width, printable.Y / height);
            Scale = !settings.UseStandardScale ? settings.CustomPrintScale.Numerator / settings.CustomPrintScale.Denominator
                : settings.StdScaleType == StdScaleType.ScaleToFit ? FitScale : 1.0;
            Size = new Point2d(width * Scale, height * Scale);
            Origin = settings.PlotCentered
                ? new Point2d(device.Margin + (printable.X - Size.X) / 2, device.Margin + (printable.Y - Size.Y) / 2)
                : new Point2d(device.Margin + settings.PlotOrigin.X, device.Margin + settings.PlotOrigin.Y);
        }

        public bool Fits => Scale <= FitScale * (1 + 1e-9);

        /// <summary>
        /// 1 while device, media or window is missing.
        /// </summary>
        public static double FitScaleOf(PlotSettings settings) =>
            settings.HasWindow && PlotDevice.Find(settings.PlotConfigurationName)?.FindMedia(settings.CanonicalMediaName) != null ? new PlotLayout(settings).FitScale : 1.0;
    }
}
