/*
 * Plots each paper of a database to its own output file and records which files were written.
 * Setting OutputFilePath splits it into a directory, a base name and an extension.
 * GenerateDestinationFileNames combines those parts with FileNameFormat to build one name per
 * paper. Plot wraps PlotTo between BeforePlot and AfterPlot, and PlotTo runs the publish engine
 * through one begin/end cycle per paper, consuming one generated name each.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;


namespace IxmeZo
{
    [ClassInterface (ClassInterfaceType.None), ComVisible (true), Guid ("F23D40F2-76B7-413A-96EC-ED7B265A4DBA"), ComDefaultInterface (typeof (IFilePlotter))]
    public class FilePlotter : PlotterBase, IFilePlotter
    {
        #region Private Field

        private string _outputFilePath;
        #endregion


        #region Implementations of IFilePlotter

        public string OutputFilePath
        {
            get => _outputFilePath;
            // The path is split and validated before any field changes, so an invalid value throws
            // and keeps the previous path and parts.
            set
            {
                var (dir, name, ext) = GetFileNameParts (value);
                _outputFilePath = value;
                OutputDirectory = dir;
                OutputFileName = name;
                OutputExtension = ext;

            }
        }

        public string DefaultExtension { get; }
        public string[] OutputFiles { get; private set; }
        public string SuffixOfFileName { get; set; } = "_${#}"; // default

        #endregion


        #region Properties

        protected string OutputDirectory { get; private set; }
        protected string OutputFileName { get; private set; }
        protected string OutputExtension { get; private set; }

        #endregion


        #region PrivateMethods

        public string FileNameFormat { get; set; } = "${filename}_${#}";

        internal FilePlotter (IEnumerable<(IPaper, PlotInfo)> plotInfos, IDatabase database, string defaultExtension)
            : base (plotInfos, database)
        {
            // DefaultExtension is assigned first because the path setter's error message reads it.
            // The default target is the drawing's own path with its extension swapped, so
            // D:\work\plan.dwg with ".pdf" gives D:\work\plan.pdf.
            DefaultExtension = defaultExtension;
            OutputFilePath = Path.ChangeExtension (database.FilePath, defaultExtension);
        }

        protected internal override void Plot ()
        {
            BeforePlot ();
            try
            {
                var files = PlotTo (GenerateDestinationFileNames ());
                // OutputFiles is replaced only when plotting finishes without an exception;
                // AfterPlot runs either way.
                OutputFiles = files.ToArray ();
            }
            finally
            {
                AfterPlot ();
            }
        }

        private IList<string> PlotTo (IEnumerable<string> destinations)
        {
            var result = new List<string> ();
            using var pe = PlotFactory.CreatePublishEngine ();
            using var progressDialog = IsShowProgressDialog ? new PlotProgressDialog (false, 1, true) : null;
            {
                // Destinations are pulled one at a time alongside the papers, so a lazy sequence
                // is produced only as far as plotting gets.
                using var enumerator = destinations.GetEnumerator ();
                var pageInfo = new PlotPageInfo ();
                progressDialog?.OnBeginPlot ();
                foreach (var (paper, plotInfo) in PlotInfoList)
                {
                    try
                    {
                        progressDialog?.set_PlotMsgString (PlotMessageIndex.CancelJobButtonMessage, OutputFileName + " - " + paper.Name);
                        pe.BeginPlot (progressDialog, null);
                        // Running out of names ends the loop, and the enclosing finally still
                        // calls EndPlot for the plot begun above.
                        if (!enumerator.MoveNext ())
                        {
                            break;
                        }

                        // Each Begin call is paired with its End call in a finally, so an
                        // exception inside a page still closes the page, document and plot in
                        // reverse order.
                        try
                        {
                            pe.BeginDocument (plotInfo, Database.FilePath, null, 1, true, enumerator.Current);
                            try
                            {
                                progressDialog?.OnBeginSheet ();
                                pe.BeginPage (pageInfo, plotInfo, true, null);
                                try
                                {
                                    pe.BeginGenerateGraphics (null);
                                    // This uses integer division: with 3 papers each step adds 33,
                                    // reaching 99, and the final assignment below sets 100.
                                    if (progressDialog != null) progressDialog.PlotProgressPos += 100 / PlotInfoList.Count;
                                }
                                finally
                                {
                                    pe.EndGenerateGraphics (null);
                                }
                            }
                            finally
                            {
                                pe.EndPage (null);
                                progressDialog?.OnEndSheet ();
                            }
                        }
                        finally
                        {
                            pe.EndDocument (null);
                        }
                    }
                    finally
                    {
                        pe.EndPlot (null);
                    }

                    // A name is recorded only after its plot cycle completes, so the result lists
                    // the files actually produced and stops after a cancel.
                    result.Add (enumerator.Current);

                    if (progressDialog != null && progressDialog.IsPlotCancelled)
                    {
                        break;
                    }
                }

                if (progressDialog != null)
                {
                    progressDialog.PlotProgressPos = 100;
                    progressDialog.OnEndPlot ();
                }
            }
            return result;
        }

        protected virtual IEnumerable<string> GenerateDestinationFileNames ()
        {
            var parser = new PlaceholderParser (OutputFileName, 1);
            foreach (var (paper, _) in PlotInfoList)
            {
                // The parser's sequence starts at 1 and fills FileNameFormat from the base name
                // and the paper title. The output extension is then appended, and the name is
                // placed in the output directory.
                yield return Path.Combine (OutputDirectory, parser.Parse (FileNameFormat, paper.Title) + OutputExtension);
            }
        }

        #endregion


        #region PrivateMethods

        private (string, string, string) GetFileNameParts (string fullPath)
        {
            var filename = Path.GetFileNameWithoutExtension (fullPath);
            var extension = Path.GetExtension (fullPath);
            var dir = Path.GetDirectoryName (fullPath);
            // A path without an extension, such as D:\out\plan, is rejected first; a path whose
            // directory cannot be found, such as a root, is rejected next.
            if (string.IsNullOrEmpty (extension))
                throw new System.ArgumentException ("File path must contain extension, the default extension is " + DefaultExtension);
            if (dir == null)
                throw new System.ArgumentException ("File in directory is invalid");
            return (dir, filename, extension);
        }

        #endregion
    }
}
