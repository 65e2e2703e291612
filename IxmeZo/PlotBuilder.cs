/*
 * Builds per-paper plot settings for a drawing and turns them into a plotter. The constructor
 * gives every paper in the database its own PlotSettings, copied from the model-space layout, that
 * plots the window between the paper's corners at a custom scale of 1 to the frame's scale.
 * SetDeviceName has to run before any work by paper size: it loads the device's media into a
 * sorted cache and auto-fits each paper to a sheet. SetPaperSizeName, PaperSizeNames and the
 * localized-name lookups read that cache. Build validates each paper's settings and hands them,
 * paired with their papers, to a PlotterFacade.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Solvania.Gscad.Geometry;
using Solvania.Gscad.Runtime;
using Solvania.Gscad.DatabaseServices;
using Solvania.Gscad.Internal;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo;
[ClassInterface(ClassInterfaceType.None)]
[Guid("0AF998F2-55C9-4474-A500-982CA525B795")]
[ComVisible(true)]
public partial class PlotBuilder : IPlotBuilder
{
    #region Private Fields

    /// <summary>
    /// One entry per paper, in database enumeration order: the paper, its own settings, and the
    /// auto-fit outcome. The outcome starts as Unknown, is rewritten by each SetDeviceName call and
    /// is read back by AutoFitResult.
    /// </summary>
    private readonly List<(IPaper, PlotSettings, ValueTypeWrapper<PaperSizeMatchResult>)> _plotSettingsList;
    /// <summary>
    /// Media of the current device, sorted by MediaBoundsComparer.Default. It stays empty until
    /// SetDeviceName runs, so lookups by localized name fail before then.
    /// </summary>
    private readonly List<(string CanonicalName, string Localized, MediaBounds MediaBounds)> _mediaDataList;
    private readonly PlotSettingsValidator _plotSettingsValidator;
    /// <summary>
    /// Build places this id in every PlotInfo as the layout to plot.
    /// </summary>
    private readonly ObjectId _layoutId;
    private readonly IDatabase _database;
    #endregion


    #region Ctor
    internal PlotBuilder(IDatabase database)
    {
        _database = database;
        // The current validator is captured once and used for every change made to the settings.
        _plotSettingsValidator = PlotSettingsValidator.Current;

        // 打开布局
        var layout = GetLayout(_database.InternalDatabase);
        _layoutId = layout.Id;

        // 初始化设置
        _plotSettingsList = [];

        // Each paper gets a separate PlotSettings, so the per-paper setters change one paper while
        // the bulk setters loop over all of them.
        foreach (var paper in _database)
        {
            var plotSettings = new PlotSettings(layout.ModelType);
            // Each copy starts from the layout's settings. The calls below then override centring,
            // origin, scale and plot area for this paper.
            plotSettings.CopyFrom(layout);
            
            // 打印居中
            _plotSettingsValidator.SetPlotCentered(plotSettings, false);
            
            // 打印偏移
            _plotSettingsValidator.SetPlotOrigin(plotSettings, Point2d.Origin);
            
            // 使用标准比例
            _plotSettingsValidator.SetUseStandardScale(plotSettings, false);

            // 打印比例
            _plotSettingsValidator.SetPlotPaperUnits(plotSettings, PlotPaperUnit.Millimeters);
            // A frame scale of 100 stores numerator 1 and denominator 100. GetPlotScale returns
            // that denominator while standard scale stays off.
            _plotSettingsValidator.SetCustomPrintScale(plotSettings, new CustomScale(1, paper.Frame.Scale));

            // 打印已定义视口
            _plotSettingsValidator.SetPlotWindowArea(plotSettings, new Extents2d(GetTargetPoint2d(paper.LeftBottomPoint), GetTargetPoint2d(paper.RightTopPoint)));
            // With plot type Window, the extents set just above become the region that is plotted.
            _plotSettingsValidator.SetPlotType(plotSettings, PlotType.Window);

            _plotSettingsList.Add((paper, plotSettings, ValueTypeWrapper.ValueOf(PaperSizeMatchResult.Unknown)));
        }

        _mediaDataList = [];
    }
    #endregion

    #region 配置对象的通用属性
    
    /// <summary>
    /// 设置配置对象所使用的设备名. <para/>
    /// 首次设置，将自动根据纸张大小进行匹配纸张名.
    /// <para>这里的设备名通过<see cref="PlotSettingsValidator.SetPlotConfigurationName"/>设置, 不支持localization</para>
    /// </summary>
    /// <param name="device">设备名</param>
    /// <returns>返回AcPlotBuilder本身</returns>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public IPlotBuilder SetDeviceName(string device)
    {
        if (string.IsNullOrEmpty(device))
            throw new ArgumentNullException(nameof(device));
        // The name must be one of PlotUtil.DeviceNames, compared ignoring case.
        if (!PlotUtil.DeviceNames.Contains(device, StringComparer.OrdinalIgnoreCase))
            throw new ArgumentException("Invalid device name", nameof(device));

        // 设置并获取对应配置的名称
        var plotConfig = PlotConfigManager.SetCurrentConfig(device);

        // A device that reports no canonical media is refused before the media cache or any
        // paper's settings are changed.
        if (plotConfig == null || plotConfig.CanonicalMediaNames.Count <= 0)
            throw new InvalidOperationException("No paper in device '" + device + "'");

        // 缓存纸张数据
        _mediaDataList.Clear();
        // Clearing first keeps media of a previously chosen device out of the cache. Each entry
        // pairs a canonical name with its localized name and revised bounds. The sort order is
        // what the landscape and portrait split in AutoFitPaperSize relies on.
        _mediaDataList.AddRange
        (
            plotConfig.CanonicalMediaNames.Cast<string>()
                .Select(n => (CanonicalName: n, Localized: plotConfig.GetLocalMediaName(n), MediaBounds: plotConfig.GetMediaBounds(n).Revise()))
                .OrderBy(d => d.MediaBounds, MediaBoundsComparer.Default)
        );
        
        foreach (var (paper, plotSettings, matchResult) in _plotSettingsList)
        {
            // Frame length is tried as the sheet's X and width as its Y. Rotation comes back true
            // when only the turned fit works, or when it wastes less page area.
            var (canonicalName, result, rotation) = AutoFitPaperSize(paper.Frame.Length, paper.Frame.Width);
            
            matchResult.Value = result;

            // The fitted canonical name is passed together with the device, so each call re-fits
            // every paper and replaces any media set earlier through SetPaperSizeName.
            _plotSettingsValidator.SetPlotConfigurationName(plotSettings, device, canonicalName);

            // 图幅横竖
            _plotSettingsValidator.SetPlotRotation(plotSettings,
                rotation ? PlotRotation.Degrees090 : PlotRotation.Degrees000);
        }

        return this;
    }

    /// <summary>
    /// 获取配置对象所使用的设备名
    /// </summary>
    public string GetDeviceName()
    {
        // With no papers, FirstOrDefault yields a default tuple whose Item2 is null, so null is
        // returned. Otherwise the first paper's value is reported for all of them.
        return _plotSettingsList.FirstOrDefault().Item2?.PlotConfigurationName;
    }

    /// <summary>
    /// 设置配置对象所使用的打印样式表名
    /// </summary>
    /// <param name="plotStyle">打印样式表名: 例如"HiddenLaser"</param>
    public IPlotBuilder SetPlotStyleName(string plotStyle)
    {
        // 如果参数非空，但是又无效，抛出异常，参数非法
        if (!string.IsNullOrEmpty(plotStyle) && !PlotUtil.PlotStyleNames.Contains(plotStyle, StringComparer.InvariantCultureIgnoreCase))
            throw new ArgumentException("Invalid plot style name", nameof(plotStyle));

        // An empty or null name passes the check above; it clears the style sheet and turns
        // plotting by styles off. A valid name, matched ignoring case, turns it on.
        foreach (var (_, plotSettings, _) in _plotSettingsList)
        {
            _plotSettingsValidator.SetCurrentStyleSheet(plotSettings, plotStyle);
            plotSettings.PlotPlotStyles = !string.IsNullOrEmpty(plotStyle);   // 按打印样式打印
        }

        return this;
    }

    /// <summary>
    /// 获取配置对象所使用的打印样式表名
    /// </summary>
    public string GetPlotStyleName()
    {
        return _plotSettingsList.FirstOrDefault().Item2?.CurrentStyleSheet;
    }
    #endregion

    #region 配置对象的打印选项
    /// <summary>
    /// 设置配置对象的打印时是否打印线宽
    /// </summary>
    /// <param name="isPlotLineWeights">true: 打印线宽</param>
    public IPlotBuilder SetPlotLineWeights(bool isPlotLineWeights)
    {
        foreach (var (_, plotSettings, _) in _plotSettingsList)
        {
            plotSettings.PrintLineweights = isPlotLineWeights;
        }
        return this;
    }

    /// <summary>
    /// 获取配置对象的打印时是否打印线宽
    /// </summary>
    public bool IsPlotLineWeights()
    {
        // Reports false when there are no papers, through the default tuple's null settings.
        return _plotSettingsList.FirstOrDefault().Item2?.PrintLineweights ?? false;
    }
    /// <summary>
    /// 设置配置对象的打印时是否打印透明度
    /// </summary>
    /// <param name="isPlotTransparency">true: 打印透明度</param>
    public IPlotBuilder SetPlotTransparency(bool isPlotTransparency)
    {
        foreach (var (_, plotSettings, _) in _plotSettingsList)
        {
            plotSettings.PlotTransparency = isPlotTransparency;
        }
        return this;
    }

    /// <summary>
    /// 获取配置对象的打印时是否打印透明度
    /// </summary>
    public bool IsPlotTransparency()
    {
        return _plotSettingsList.FirstOrDefault().Item2?.PlotTransparency ?? false;
    }

    #endregion

    #region 配置对象的纸张信息和打印图纸大小信息
    /// <summary>
    /// 获取配置对象所使用的设备所支持的所有纸张名字
    /// </summary>
    public string[] PaperSizeNames => _mediaDataList.Select(d => d.Localized).ToArray();

    /// <summary>
    /// 获取用Builder构建的Plotter
    /// </summary>
    /// <returns>Plotter对象</returns>
    /// <exception cref="InvalidOperationException">当前设备无效时会触发此异常</exception>
    public IPlotterFacade Build(bool tryToPlotToFile)
    {
        // 获取当前的设备状态
        var config = PlotConfigManager.CurrentConfig;
        // The device is whichever config PlotConfigManager holds as current, which SetDeviceName
        // sets.
        if (config == null)
            throw new InvalidOperationException("Current device is invalid");

        // 配置当前PlotConfig对象打印到文件的能力
        if (config.PlotToFileCapability == PlotToFileCapability.PlotToFileAllowed)
            config.IsPlotToFile = tryToPlotToFile;      // 指示当前的配置是否打印到文件

        // When the device does not allow plotting to file, IsPlotToFile keeps its existing value.
        // That value, not tryToPlotToFile, decides which plotter the facade creates.
        var validator = new PlotInfoValidator { MediaMatchingPolicy = MatchingPolicy.MatchEnabled };
        
        // The Select is deferred, so each PlotInfo is built and validated only when the sequence
        // is enumerated. Each one pairs the layout id with that paper's settings as overrides. A
        // default extension of .pdf leads to a PDF plotter, any other extension to a file plotter.
        return new PlotterFacade(_plotSettingsList.Select(x =>
        {
            var plotInfo = new PlotInfo
            {
                Layout = _layoutId,
                OverrideSettings = x.Item2
            };

            // 用Validator验证是否有效
            validator.Validate(plotInfo);

            return (x.Item1, plotInfo);
        }), _database, config.IsPlotToFile, config.DefaultFileExtension);
    }

   /// <summary>
   /// Gives one result per paper, carrying its stored match outcome and the localized media name
   /// found by the paper's name. Papers that share a name all report the first such paper's media.
   /// </summary>
   public IAutoFitResult[] AutoFitResult =>
       _plotSettingsList.Select(p => new AutoFitResult(p.Item1, p.Item3.Value, GetPaperSizeName(p.Item1.Name)))
            .Cast<IAutoFitResult>().ToArray();
    #endregion

   /// <summary>
   /// Opens the model-space block table record inside a transaction and returns the layout it
   /// belongs to. Returns null when the block table cannot be opened.
   /// </summary>
   private static Layout GetLayout(Database db)
   {
       using var transaction = db.TransactionManager.StartTransaction();

       var blockTable = db.BlockTableId.OpenForRead<BlockTable>(transaction);

       if (blockTable == null)
           return null;

       var modelSpace = blockTable[BlockTableRecord.ModelSpace].OpenForRead<BlockTableRecord>(transaction);

       return modelSpace?.LayoutId.OpenForRead<Layout>();
   }

   #region 辅助函数
    /// <summary>
    /// Picks a sheet for a frame of the given length and width. An exact fit without rotation wins,
    /// then an exact fit with the frame turned, then whichever loose fit exists. When both loose
    /// fits exist, the one leaving less unused page area wins, and a tie keeps the unrotated sheet.
    /// When neither orientation fits any sheet, it returns a null name with Unknown.
    /// </summary>
    private (string paperName, PaperSizeMatchResult matchResult, bool rotate) AutoFitPaperSize(double length, double width)
    {
        // 依时代已经找不到竖版的设备打印机了
        // 设备列表已经升序排序, 所以我们能够保证最接近的横版纸张名
        // 因为横版一般来说比较多, 所以我们能给定搜索的范围左右边界
        var portraitIndex = _mediaDataList.FindIndex(m => m.MediaBounds.GetPrintableArea().Y > m.MediaBounds.GetPrintableArea().X);

        // Entries before portraitIndex count as landscape and the rest as portrait. That split
        // matches the list only when the sort puts every portrait sheet after every landscape one.
        // With no portrait sheet, the whole list counts as landscape.
        if (portraitIndex == -1)    // 没有找到竖版的纸张
            portraitIndex = _mediaDataList.Count;

        var (horizontalIndex, horizontalResult) = SearchPaper(length, width, portraitIndex);
        if (horizontalResult == PaperSizeMatchResult.ExactMatch)
            return (_mediaDataList[horizontalIndex].CanonicalName, PaperSizeMatchResult.ExactMatch, false);
        
        // Swapping the arguments searches for the frame turned by 90 degrees, so a match here is
        // reported with rotate true.
        var (verticalIndex, verticalResult) = SearchPaper(width , length, portraitIndex);
        if (verticalResult == PaperSizeMatchResult.ExactMatch)
            return (_mediaDataList[verticalIndex].CanonicalName, PaperSizeMatchResult.ExactMatch, true);

        // 匹配最近的模糊纸张
        if (horizontalResult == PaperSizeMatchResult.Unknown && verticalResult == PaperSizeMatchResult.Unknown)
            return (null, PaperSizeMatchResult.Unknown, false);

        if (horizontalResult != PaperSizeMatchResult.Unknown && verticalResult == PaperSizeMatchResult.Unknown)
            return (_mediaDataList[horizontalIndex].CanonicalName, PaperSizeMatchResult.MayberMatch, false);

        // horizontalResult是没有匹配项
        if (horizontalResult == PaperSizeMatchResult.Unknown)
            return (_mediaDataList[verticalIndex].CanonicalName, PaperSizeMatchResult.MayberMatch, true);

        // horizontalResult 和 verticalResult 都是 maybe的情况下, 我们取浪费空间最少的一种
        var blankAreaHorizontal = GetBlankArea(_mediaDataList[horizontalIndex].MediaBounds.PageSize, length, width);
        // Both areas use the full page size, while SearchPaper compares printable areas. For a 420
        // by 297 frame, a 594 by 420 page leaves 249480 - 124740 = 124740 unused.
        var blankAreaVertical = GetBlankArea(_mediaDataList[verticalIndex].MediaBounds.PageSize, width, length);

        var name = blankAreaHorizontal <= blankAreaVertical ? _mediaDataList[horizontalIndex].CanonicalName : _mediaDataList[verticalIndex].CanonicalName;
        var rotation = blankAreaVertical < blankAreaHorizontal;

        return (name, PaperSizeMatchResult.MayberMatch, rotation);
    }

    /// <summary>
    /// 自适应匹配纸张大小时, 进行对应的搜索范围的遍历, 它只会返回<see cref="PaperSizeMatchResult.ExactMatch"/>, <see cref="PaperSizeMatchResult.MayberMatch"/>和<see cref="PaperSizeMatchResult.Unknown"/>
    /// </summary>
    /// <param name="x">图纸的长</param>
    /// <param name="y">图纸的宽</param>
    /// <param name="portraitIndex">遇到这个index就代表是竖版</param>
    /// <returns>返回匹配的纸张是否精确</returns>
    private (int index, PaperSizeMatchResult result) SearchPaper(double x, double y, int portraitIndex)
    {
        // A frame wider than tall searches only the landscape range [0, portraitIndex), a taller
        // one only the portrait range, and a square one the whole list.
        var start = 0;
        var count = _mediaDataList.Count;

        if (x > y)
            count = portraitIndex;
        else if (x < y)
        {
            start = portraitIndex;
            count -= portraitIndex;
        }

        for (var i = start; i < start + count; i++)
        {
            var printableArea = _mediaDataList[i].MediaBounds.GetPrintableArea();
            // A match is exact when both printable sides are within 1e-6 of the frame's sides.
            // Otherwise the first sheet at least as large on both sides is returned, which is the
            // first fitting sheet in comparer order. For a 420 by 297 frame, a printable area of
            // 420 by 297 is exact, while 841 by 594 reached first gives MayberMatch.
            if (Math.Abs(x - printableArea.X) < 1e-6d && Math.Abs(y - printableArea.Y) < 1e-6d)
                return (i, PaperSizeMatchResult.ExactMatch);

            if (printableArea.X >= x && printableArea.Y >= y)
                return (i, PaperSizeMatchResult.MayberMatch);
        }
        
        // -1 always comes with Unknown, and AutoFitPaperSize indexes the list only for results
        // that are not Unknown.
        return (-1, PaperSizeMatchResult.Unknown);
    }

    private double GetBlankArea(Point2d paperSize, double actualX, double actualY)
    {
        // 浪费大小 = 纸张大小 - 图纸大小
        return paperSize.X * paperSize.Y - actualX * actualY;
    }
    #endregion

    /// <summary>
    /// 设置图纸大小
    /// </summary>
    /// <param name="paperSize">图纸大小</param>
    /// <param name="paperName">图纸名</param>
    public void SetPaperSizeName(string paperSize, string paperName)
    {
        // The paper name is checked before the size, so an unknown paper is reported first.
        // paperSize must be a localized media name of the current device and is stored as its
        // canonical name.
        var plotSettings = CheckPaperName(paperName);
        var canonicalName = CheckPaperSize(paperSize);

        _plotSettingsValidator.SetCanonicalMediaName(plotSettings, canonicalName);
    }

    /// <summary>
    /// 获取图纸大小
    /// </summary>
    /// <remarks>目前返回的是本地化的纸张名</remarks>
    public string GetPaperSizeName(string paperName)
    {
        var plotSettings = CheckPaperName(paperName);

        // Turns the stored canonical media name back into its localized form, the form that
        // SetPaperSizeName accepts.
        return _plotSettingsValidator.GetLocaleMediaName(plotSettings, plotSettings.CanonicalMediaName);
    }

    /// <summary>
    /// 设置指定图纸打印偏移
    /// </summary>
    /// <param name="x">打印偏移x</param>
    /// <param name="y">打印偏移y</param>
    /// <param name="paperName">图纸名</param>
    public void SetPlotOrigin(double x, double y, string paperName)
    {
        var plotSettings = CheckPaperName(paperName);

        // Centring is turned off together with setting the origin. SetCentralPlot turns it back on
        // and leaves the stored origin unchanged.
        _plotSettingsValidator.SetPlotCentered(plotSettings, false);
        _plotSettingsValidator.SetPlotOrigin(plotSettings, new Point2d(x, y));
    }

    /// <summary>
    /// 获取指定图纸打印偏移
    /// </summary>
    public double[] GetPlotOrigin(string paperName)
    {
        return CheckPaperName(paperName).PlotOrigin.ToArray();
    }

    /// <summary>
    /// 图纸打印中心点
    /// </summary>
    /// <param name="paperName">图纸名</param>
    public void SetCentralPlot(string paperName)
    {
        var plotSettings = CheckPaperName(paperName);

        _plotSettingsValidator.SetPlotCentered(plotSettings, true);
    }

    /// <summary>
    /// 获取指定图纸是否中心点打印
    /// </summary>
    public bool IsCentralPlot(string paperName)
    {
       return CheckPaperName(paperName).PlotCentered;
    }

    /// <summary>
    /// 设置指定图纸用布满图纸模式打印
    /// </summary>
    /// <param name="paperName">图纸名</param>
    public void SetScaleFitToPaper(string paperName)
    {
        // Switches this paper to standard scale; SetPlotScale switches it back to a custom scale.
        var plotSettings = CheckPaperName(paperName);

        // 使用标准比例
        _plotSettingsValidator.SetUseStandardScale(plotSettings, true);

        // 布满图纸
        _plotSettingsValidator.SetStdScaleType(plotSettings, StdScaleType.ScaleToFit);
    }

    /// <summary>
    /// 获取指定图纸是否以布满图纸模式打印
    /// </summary>
    public bool IsScaleFitToPaper(string paperName)
    {
        return CheckPaperName(paperName).StdScaleType == StdScaleType.ScaleToFit;
    }

    /// <summary>
    /// 设置指定图纸的打印比例
    /// </summary>
    /// <param name="scale">打印比例: 例如1:100</param>
    /// <param name="paperName">图纸名</param>
    public void SetPlotScale(double scale, string paperName)
    {
        // A scale of 100 stores 1:100, and GetPlotScale then returns 100.
        var plotSettings = CheckPaperName(paperName);

        // 此时为自定义模式，自定义打印比例
        _plotSettingsValidator.SetUseStandardScale(plotSettings, false);

        // 设置自定义打印比例
        _plotSettingsValidator.SetCustomPrintScale(plotSettings, new CustomScale(1, scale));
    }

    /// <summary>
    /// 获取指定图纸的打印比例
    /// </summary>
    /// <param name="paperName">图纸名</param>
    /// <returns>打印比例的分母, 例如:1</returns>
    public double GetPlotScale(string paperName)
    {
        var plotSettings = CheckPaperName(paperName);

        // Returns StdScale while standard scale is on, as after SetScaleFitToPaper. Otherwise it
        // returns the custom denominator, and this class always sets the numerator to 1.
        return plotSettings.UseStandardScale ? plotSettings.StdScale : plotSettings.CustomPrintScale.Denominator;
    }

    /// <summary>
    /// Matches the localized name with an exact, case-sensitive ordinal comparison. An unmatched
    /// name yields the default tuple, whose null CanonicalName raises the ArgumentException.
    /// </summary>
    private string CheckPaperSize(string paperSize)
    {
        if (string.IsNullOrEmpty(paperSize))
            throw new ArgumentNullException(nameof(paperSize));

        // 匹配Media的名字
        var canonicalName = _mediaDataList.FirstOrDefault(d => string.Equals(paperSize, d.Localized)).CanonicalName;
        if (string.IsNullOrEmpty(paperSize) || string.IsNullOrEmpty(canonicalName))
            throw new ArgumentException("Paper size is invalid", nameof(paperSize));

        return canonicalName;
    }

    /// <summary>
    /// The settings of the paper with this name; an empty or unknown name is refused.
    /// </summary>
    private PlotSettings CheckPaperName(string paperName)
    {
        if (string.IsNullOrEmpty(paperName))
            throw new ArgumentNullException(nameof(paperName));

        // Matches the paper's name exactly and case-sensitively, so with duplicate names the first
        // paper in list order is the one used. No match yields the default tuple, whose Item2 is
        // null.
        var plotSettings = _plotSettingsList.FirstOrDefault(p => string.Equals(p.Item1.Name, paperName)).Item2;
        if (plotSettings == null)
            throw new ArgumentException("Paper name is invalid", nameof(paperName));

        return plotSettings;
    }

    /// <summary>
    /// The plot window corner of a paper point in drawing units.
    /// </summary>
    private static Point2d GetTargetPoint2d(double[] point)
    {
        // Only indices 0 and 1 are read, so the array needs at least two entries and any third
        // coordinate is dropped.
        return new Point2d(point[0], point[1]);
    }
}
