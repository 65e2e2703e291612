using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;

namespace IxmeZo.Standard
{
    /// <summary>
    /// One sheet of the drawing: its frame and blocks, loaded and updated together.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [DebuggerDisplay("Name = {Name}")]
    [ComVisible(true)]
    public class Paper : IPaper, ILoadable, IUpdateable, ITreeStyle
    {
        #region ctor

        internal Paper() { }

        #endregion

        #region IPaper Members

        public string Name { get; internal set; }

        public double[] Position { get; internal set; }

        public double[] LeftBottomPoint { get; internal set; }

        public double[] RightTopPoint { get; internal set; }

        public IFrame Frame { get; internal set; }

        public ITitle Title { get; internal set; }

        public ICsl Csl { get; internal set; }

        public IFjl Fjl { get; internal set; }

        public IDhl Dhl { get; internal set; }

        public IBom Bom { get; internal set; }

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        internal ObjectId PaperGroupId { get; set; }

        /// <summary>
        /// The paper's place among the drawing's papers: null for the first, the main paper, then
        /// 1, 2, and so on. Its BOM block names end with it.
        /// </summary>
        internal int? Index { get; private set; }

        internal bool IsMainPaper => Index == null;

        #endregion

        #region ILoadable Members

        /// <summary>
        /// The frame and title load before the BOM, which reads the frame's style and scale and the
        /// title's corners.
        /// </summary>
        void ILoadable.Load()
        {
            var loader = new PaperDataLoader(PaperGroupId.Database);
            loader.Load();
            var position = loader.PaperDataList.Select(d => d.GroupId).ToList().IndexOf(PaperGroupId);
            Index = position > 0 ? position : (int?)null;
            foreach (var part in new object[] { Frame, Title, Csl, Fjl, Dhl, Bom })
            {
                (part as ILoadable)?.Load();
            }
        }

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            foreach (var part in new object[] { Title, Csl, Fjl, Dhl, Bom })
            {
                (part as IUpdateable)?.Update();
            }
        }

        #endregion
    }
}
