/*
 * Reads a paper's frame settings as key/value strings from the Xrecord at FrameDictId and exposes
 * them as style names, section flags, scale and sheet size. Load must run first. Every property
 * reads the loaded dictionary and falls back to an empty string, false, 0 or 1.0 when an entry is
 * absent or unparsable. Scale feeds the alignment updaters that BomRow, Csl, Fjl and Dhl use when
 * they write attributes.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;
using IxmeZo.Common;

namespace IxmeZo.Standard
{
    [ClassInterface(ClassInterfaceType.None)]
    [DebuggerDisplay("Size = {Length} x {Width}, Scale = {Scale}")]
    [ComVisible(true)]
    public class Frame : IFrame, ILoadable, ITreeStyle
    {
        private readonly Dictionary<string, string> _frameData = new Dictionary<string, string>();

        #region ctor

        internal Frame()
        {
        }

        #endregion

        #region IFrame Members

        public string TitleStyleName => _frameData.TryGetValue("标题栏内容", out var tyHeadStyle) ? tyHeadStyle : "";

        public string BomStyleName => _frameData.TryGetValue("明细表内容", out var tyDetailStyle) ? tyDetailStyle : "";

        public string DhlStyleName => _frameData.TryGetValue("TYDHSTYLE", out var tyDHStyle) ? tyDHStyle : "";

        public string FjlStyleName => _frameData.TryGetValue("附加栏内容", out var tyFJStyle) ? tyFJStyle : "";

        public string CslStyleName => _frameData.TryGetValue("参数栏内容", out var tyCSStyle) ? tyCSStyle : "";

        /// <summary>
        /// Section flags are true only when the stored text is exactly "1"; any other text or a
        /// missing entry gives false.
        /// </summary>
        public bool HaveDhl => _frameData.TryGetValue("代号栏状态", out var dhlStatus) && dhlStatus == "1";

        public bool HaveFjl => _frameData.TryGetValue("附加栏", out var fjlStatus) && fjlStatus == "1";

        public bool HaveBtl => _frameData.TryGetValue("标题栏", out var btlStatus) && btlStatus == "1";

        public bool HaveCsl => _frameData.TryGetValue("参数栏", out var cslStatus) && cslStatus == "1";

        public double Scale
        {
            get
            {
                try
                {
                    // Splits on ':' and returns the second number divided by the first, so "1:2"
                    // gives 2.0 and "2:1" gives 0.5. A missing entry, no colon or unparsable text
                    // falls back to 1.0. A zero first part gives a double division result such as
                    // infinity rather than an exception.
                    var scaleList = _frameData["比例"].Split(':');
                    return double.Parse(scaleList[1]) / double.Parse(scaleList[0]);
                }
                catch
                {
                    return 1.0;
                }
            }
        }

        public string FrameSizeName => _frameData.TryGetValue("平台标题栏", out var frameSize) ? frameSize : "";

        public double Width
        {
            get
            {
                // Missing or non-numeric text gives 0; Length below follows the same rule.
                return _frameData.TryGetValue("图幅宽W", out var strWidth) && double.TryParse(strWidth, out var width)
                           ? width
                           : 0;
            }
        }

        public double Length
        {
            get
            {
                return _frameData.TryGetValue("图幅长L", out var strLength) && double.TryParse(strLength, out var length)
                           ? length
                           : 0;
            }
        }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        internal ObjectId FrameDictId { get; set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            // Clearing first lets Load be repeated. With an invalid id the frame stays empty, and
            // every property returns its fallback.
            _frameData.Clear();
            if (!this.FrameDictId.IsValid)
            {
                return;
            }

            // Reads the record's Data, not its xdata as BomRow does.
            var dictionaryInfo = this.FrameDictId.OpenForRead<Xrecord>()?.Data.AsArray();
            if (dictionaryInfo == null || dictionaryInfo.Length == 0)
            {
                CadUtil.WriteMessage("\nError, No frame data of " + (this.Parent as IPaper)?.Name);
                return;
            }
            // Elements are read as pairs of a type-300 key and a type-301 value. Pairs with other
            // type codes are skipped, a trailing unpaired element is ignored, and a repeated key
            // makes Add throw ArgumentException.
            for (int index = 0; index < dictionaryInfo.Length / 2; index++)
            {
                if (dictionaryInfo[index * 2].TypeCode == 300 &&
                    dictionaryInfo[index * 2 + 1].TypeCode == 301)
                {
                    _frameData.Add(dictionaryInfo[index * 2].Value.ToString(),
                        dictionaryInfo[index * 2 + 1].Value.ToString());
                }
            }
        }

        #endregion
    }
}
