/*
 * Merges PDF files with PdfSharp in the order they were added. Add validates each path and queues
 * it with its bookmark titles. MergeTo opens the first file as the base document, appends every
 * page of the others, attaches bookmarks page by page and saves the result.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;


namespace IxmeZo
{
    internal sealed class PdfSharpMerger : IPdfMerger
    {
        #region Implementations of IPdfMerger

        public void MergeTo (string targetPath)
        {
            // The target must already exist as a .pdf. This holds in PdfPlotter, where the target
            // is the first merged file.
            CheckPdfPathValid (targetPath);
            var document = MakeDocument ();
            // With nothing queued, no document is built and nothing is saved.
            document?.Save (targetPath);
        }

        public void Add (string pdfPath, params string[] bookmarks)
        {
            CheckPdfPathValid (pdfPath);
            CheckPdfPathAdded (pdfPath);
            _pdfList.Add ((pdfPath, bookmarks));
        }

        public void Clear ()
        {
            _pdfList.Clear ();
        }

        #endregion


        #region PrivateMethods

        private static void CheckPdfPathValid (string pdfPath)
        {
            if (!File.Exists (pdfPath) || !string.Equals (Path.GetExtension (pdfPath), ".pdf", StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException ("Invalid pdf file path","pdfPath");
        }

        private void CheckPdfPathAdded (string pdfPath)
        {
            // Paths are matched ignoring case, so C:\a.pdf and c:\A.PDF count as the same file.
            if (_pdfList.Any (p => string.Equals (p.Item1, pdfPath, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException ("Pdf file path already existing","pdfPath");
        }

        private PdfDocument MakeDocument ()
        {
            if (_pdfList.Count < 1) return null;
            var document = PdfReader.Open (_pdfList[0].Item1);
            // Titles beyond the page count are ignored, so 3 titles for a 1-page file add one
            // bookmark.
            var bookmarkCount = Math.Min (document.PageCount, _pdfList[0].Item2.Length);
            for (var i = 0; i < bookmarkCount; i++)
                document.Outlines.Add (_pdfList[0].Item2[i], document.Pages[i]);
            for (var i = 1; i < _pdfList.Count; ++i)
            {
                var (pdfPath, bookmarks) = _pdfList[i];
                var appendDoc = PdfReader.Open (pdfPath, PdfDocumentOpenMode.Import);
                for (var j = 0; j < appendDoc.PageCount; ++j)
                {
                    var appendPage = document.Pages.Add (appendDoc.Pages[j]);
                    // Bookmark j goes on the j-th page imported from that file, and pages without
                    // a title get none.
                    if (j < bookmarks.Length)
                        document.Outlines.Add (bookmarks[j], appendPage);
                }
            }

            return document;
        }

        #endregion


        #region PrivateField

        private readonly IList<(string, string[])> _pdfList = new List<(string, string[])>();

        #endregion
    }
}
