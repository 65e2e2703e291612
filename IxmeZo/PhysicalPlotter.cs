/*
 * Sends each paper of a database to a plotting device instead of a file. Plot runs PlotToDevice
 * between BeforePlot and AfterPlot. PlotToDevice opens one publish engine and, for each paper,
 * takes it through begin plot, document, page and graphics and then the matching end calls, asking
 * for NumberOfCopies copies.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using Solvania.Gscad.PlottingServices;


namespace IxmeZo
{
    [ClassInterface (ClassInterfaceType.None), ComVisible (true), Guid ("8EA2800F-43E1-4EAB-BD12-364C451359E8"), ComDefaultInterface (typeof (IPhysicalPlotter))]
    public sealed class PhysicalPlotter : PlotterBase, IPhysicalPlotter
    {
        #region Implementations of IPhysicalPlotter
        public int NumberOfCopies
        {
            get => _numberOfCopies;
            // A value below 1 throws ArgumentOutOfRangeException and keeps the previous count,
            // which starts at 1.
            set => _numberOfCopies = value < 1 ? throw new ArgumentOutOfRangeException (nameof (NumberOfCopies), "greater than zero", "Number of copies is invalid") : value;
        }
        #endregion


        #region PrivateMethods
        private int _numberOfCopies = 1;

        internal PhysicalPlotter (IEnumerable<(IPaper, PlotInfo)> plotInfos, IDatabase database)
            : base (plotInfos, database)
        {
        }

        protected internal override void Plot ()
        {
            BeforePlot ();
            try
            {
                PlotToDevice ();
            }
            finally
            {
                // AfterPlot runs even when device output throws.
                AfterPlot ();
            }
        }

        private void PlotToDevice ()
        {
            using var pe = PlotFactory.CreatePublishEngine ();
            using var progressDialog = IsShowProgressDialog ? new PlotProgressDialog (false, 1, true) : null;
            {
                var pageInfo = new PlotPageInfo ();
                // Used only to label the progress dialog with the drawing's base name and the
                // paper name.
                var filename = System.IO.Path.GetFileNameWithoutExtension (Database.FilePath);
                progressDialog?.OnBeginPlot ();
                foreach (var (paper, plotInfo) in PlotInfoList)
                {
                    progressDialog?.set_PlotMsgString (PlotMessageIndex.CancelJobButtonMessage, filename + " - " + paper.Name);
                    pe.BeginPlot (progressDialog, null);
                    // The copy count is passed here, with the file-output flag off and no
                    // destination file.
                    pe.BeginDocument (plotInfo, Database.FilePath, null, NumberOfCopies, false, null);
                    progressDialog?.OnBeginSheet ();
                    pe.BeginPage (pageInfo, plotInfo, true, null);
                    pe.BeginGenerateGraphics (null);
                    // This uses integer division: with 3 papers each step adds 33, and the lines
                    // after the loop set 100.
                    if (progressDialog != null) progressDialog.PlotProgressPos += 100 / PlotInfoList.Count;
                    pe.EndGenerateGraphics (null);
                    pe.EndPage (null);
                    progressDialog?.OnEndSheet ();
                    pe.EndDocument (null);
                    pe.EndPlot (null);

                    if (progressDialog != null && progressDialog.IsPlotCancelled)
                    {
                        break;
                    }
                }

                // Without a dialog there is nothing left to finish. With one, the bar is forced to
                // 100 to cover the rounding loss.
                if (progressDialog == null) return;
                progressDialog.PlotProgressPos = 100;
                progressDialog.OnEndPlot ();
            }
        }
        #endregion
    }
}
