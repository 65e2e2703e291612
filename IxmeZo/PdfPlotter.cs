/*
 * Extends file plotting so that all papers end up in a single PDF. When IsMergePdf is set, the
 * first paper is plotted straight to OutputFilePath and the rest go to temp files. Plot then
 * merges all of them into OutputFilePath with one bookmark per paper and deletes the temp files.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;


namespace IxmeZo
{
    [ClassInterface (ClassInterfaceType.None), ComVisible (true), Guid ("9B87B22D-7727-4F5B-89C8-FEFCA5824CD0"), ComDefaultInterface (typeof (IPdfPlotter))]
    public sealed class PdfPlotter : FilePlotter, IPdfPlotter
    {
        #region Implementations of IPdfPlotter
        public bool IsMergePdf { get; set; } = true;

        public string BookmarkFormat { get; set; } = "${filename}_#${#}"; // default

        #endregion


        #region PrivateMethods

        internal PdfPlotter (IEnumerable<(IPaper, PlotInfo)> plotInfos, IDatabase database, string defaultExtension)
            : base (plotInfos, database, defaultExtension)
        {
        }

        protected internal override void Plot ()
        {
            base.Plot ();
            if (!IsMergePdf) return;
            // A cancelled run or a short destination list leaves fewer files than papers, and in
            // that case merging is refused.
            if (PlotInfoList.Count != OutputFiles.Length)
                throw new Exception ("Unknown plot exception");
            var sequenceParser = new PlaceholderParser (OutputFileName, 1);
            // Clearing lets Plot run again without the merger rejecting paths it already holds.
            _pdfMerger.Clear ();
            for (int i = 0; i < OutputFiles.Length; ++i)
            {
                _pdfMerger.Add (OutputFiles[i], sequenceParser.Parse (BookmarkFormat, PlotInfoList[i].Item1.Title));
            }

            // The first plotted file is both the first merge source and the target. It is
            // overwritten by the merged document and kept, while only the remaining temp files are
            // deleted.
            _pdfMerger.MergeTo (OutputFilePath);
            foreach (var file in OutputFiles.Skip (1))
                File.Delete (file);
        }

        protected override IEnumerable<string> GenerateDestinationFileNames ()
        {
            if (!IsMergePdf)
                return base.GenerateDestinationFileNames ();
            // Only the first paper goes straight to the target. The others go to uniquely named
            // temp files, which Plot deletes once they are merged.
            return PlotInfoList.Select ((_, i) => i == 0 ? OutputFilePath : Path.Combine(Path.GetTempPath (), $"{Guid.NewGuid():N}{OutputExtension}"));
        }

        #endregion


        #region PrivateField

        private readonly IPdfMerger _pdfMerger = new PdfSharpMerger ();

        #endregion
    }
}
