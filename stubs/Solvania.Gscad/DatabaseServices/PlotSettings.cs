// Stand-in for the CAD host's plot settings, layouts and plot settings validator. A drawing keeps its
// layouts' settings; the validator refuses what the device catalogue (PlottingServices) lacks.
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.PlottingServices;

namespace Solvania.Gscad.DatabaseServices
{
    /// <summary>
    /// The stand-in plots windows only; Extents is the value of settings no window was set on.
    /// </summary>
    public enum PlotType { Extents = 1, Window = 4 }

    /// <summary>
    /// Only two rotations exist in this stub; the real enum also has 180 and 270 degrees.
    /// </summary>
    public enum PlotRotation { Degrees000 = 0, Degrees090 = 1 }

    /// <summary>
    /// Millimeters only in this stub; the real enum also has inches and pixels.
    /// </summary>
    public enum PlotPaperUnit { Millimeters = 1 }

    /// <summary>
    /// The values match the real enum's, but this stub lacks its other standard scales.
    /// </summary>
    public enum StdScaleType { ScaleToFit = 0, StdScale1To1 = 16 }

    public struct CustomScale
    {
        [JsonConstructor]
        public CustomScale(double numerator, double denominator)
        {
            Numerator = numerator;
            Denominator = denominator;
        }

        public double Numerator { get; }

        public double Denominator { get; }
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType)
        {
            ModelType = modelType;
        }

        [JsonProperty]
        public bool ModelType { get; private set; }

        [JsonProperty]
        public string PlotConfigurationName { get; internal set; } = "None";

        [JsonProperty]
        public string CanonicalMediaName { get; internal set; }

        [JsonProperty]
        public string CurrentStyleSheet { get; internal set; } = "";

        [JsonProperty]
        public bool PlotPlotStyles { get; set; }

        [JsonProperty]
        public bool PrintLineweights { get; set; } = true;

        [JsonProperty]
        public bool PlotTransparency { get; set; }

        [JsonProperty]
        public PlotType PlotType { get; internal set; } = PlotType.Extents;

        [JsonProperty]
        internal Point2d WindowMin { get; set; }

        [JsonProperty]
        internal Point2d WindowMax { get; set; }

        [JsonProperty]
        public PlotRotation PlotRotation { get; internal set; }

        [JsonProperty]
        public PlotPaperUnit PlotPaperUnits { get; internal set; } = PlotPaperUnit.Millimeters;

        /// <summary>
        /// From the lower left corner of the printable area, in paper units.
        /// </summary>
        [JsonProperty]
        public Point2d PlotOrigin { get; internal set; }

        [JsonProperty]
        public bool PlotCentered { get; internal set; }

        [JsonProperty]
        public bool UseStandardScale { get; internal set; } = true;

        [JsonProperty]
        public StdScaleType StdScaleType { get; internal set; } = StdScaleType.StdScale1To1;

        [JsonProperty]
        public CustomScale CustomPrintScale { get; internal set; } = new CustomScale(1, 1);

        /// <summary>
        /// Paper units per drawing unit; for ScaleToFit what fits the window in the media's
        /// printable area (1 while device, media or window is missing).
        /// </summary>
        public double StdScale => StdScaleType == StdScaleType.ScaleToFit ? PlotLayout.FitScaleOf(this) : 1.0;

        internal bool HasWindow => WindowMax.X > WindowMin.X && WindowMax.Y > WindowMin.Y;

        /// <summary>
        /// Takes every setting (each property PlotSettings declares with a setter) of another.
        /// </summary>
        public void CopyFrom(DBObject other)
        {
            foreach (var property in typeof(PlotSettings).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(p => p.DeclaringType == typeof(PlotSettings) && p.CanWrite))
                property.SetValue(this, property.GetValue(other));
        }
    }

    public class Layout : PlotSettings
    {
        public Layout() : base(true)
        {
        }

        [JsonProperty]
        public string LayoutName { get; set; }

        [JsonProperty]
        public ObjectId BlockTableRecordId { get; set; }
    }

    public class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        /// <summary>
        /// A null media name keeps the current media if the device has it, else takes the device's
        /// first one.
        /// </summary>
        public void SetPlotConfigurationName(PlotSettings settings, string plotDeviceName, string mediaName)
        {
            var device = PlotDevice.Find(plotDeviceName) ?? throw new ArgumentException("Unknown plot device: " + plotDeviceName, nameof(plotDeviceName));
            settings.CanonicalMediaName = mediaName == null ? (device.FindMedia(settings.CanonicalMediaName) ?? device.Media[0]).CanonicalName : device.GetMedia(mediaName).CanonicalName;
            settings.PlotConfigurationName = device.Name;
        }

        public void SetCanonicalMediaName(PlotSettings settings, string mediaName) =>
            settings.CanonicalMediaName = PlotDevice.Of(settings).GetMedia(mediaName).CanonicalName;

        public string GetLocaleMediaName(PlotSettings settings, string mediaName) =>
            mediaName == null ? null : PlotDevice.Of(settings).GetMedia(mediaName).LocalizedName;

        public void SetCurrentStyleSheet(PlotSettings settings, string styleSheetName) =>
            settings.CurrentStyleSheet = string.IsNullOrEmpty(styleSheetName) ? ""
                : PlotDevice.FindStyle(styleSheetName) ?? throw new ArgumentException("Unknown plot style table: " + styleSheetName, nameof(styleSheetName));

        public void SetPlotWindowArea(PlotSettings settings, Extents2d window)
        {
            if (!(window.MaxPoint.X > window.MinPoint.X && window.MaxPoint.Y > window.MinPoint.Y))
                throw new ArgumentException("The plot window is empty", nameof(window));
            settings.WindowMin = window.MinPoint;
            settings.WindowMax = window.MaxPoint;
        }

        public void SetPlotType(PlotSettings settings, PlotType plotType) =>
            settings.PlotType = plotType != PlotType.Window || settings.HasWindow ? plotType : throw new InvalidOperationException("Set the plot window area first");

        public void SetPlotRotation(PlotSettings settings, PlotRotation rotation) => settings.PlotRotation = rotation;

        public void SetPlotPaperUnits(PlotSettings settings, PlotPaperUnit units) => settings.PlotPaperUnits = units;

        public void SetPlotOrigin(PlotSettings settings, Point2d origin) => settings.PlotOrigin = origin;

        public void SetPlotCentered(PlotSettings settings, bool isCentered) => settings.PlotCentered = isCentered;

        public void SetUseStandardScale(PlotSettings settings, bool useStandard) => settings.UseStandardScale = useStandard;

        public void SetStdScaleType(PlotSettings settings, StdScaleType scaleType) => settings.StdScaleType = scaleType;

        public void SetCustomPrintScale(PlotSettings settings, CustomScale scale) =>
            settings.CustomPrintScale = scale.Numerator > 0 && scale.Denominator > 0 ? scale : throw new ArgumentException("The scale must be positive", nameof(scale));
    }
}
