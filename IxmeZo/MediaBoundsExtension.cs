/*
 * Extension helpers that read and adjust the printable rectangle of a MediaBounds.
 * GetPrintableArea falls back to the full page size when either corner pair is inverted. Revise
 * zeroes an inverted axis, then may rewrite the upper-right corner when the printable rectangle is
 * small relative to the page.
 */
using Solvania.Gscad.Geometry;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo
{
    /// <summary>
    ///  MediaBounds扩展类
    /// </summary>
    internal static class MediaBoundsExtension
    {
        /// <summary>
        /// Compared against squared lengths, so the effective threshold on the diagonal ratio is
        /// about 0.775.
        /// </summary>
        private const double DistanceRatio = 0.6;

        internal static Point2d GetPrintableArea(this MediaBounds mediaBounds)
        {
            if (mediaBounds.LowerLeftPrintableArea.X > mediaBounds.UpperRightPrintableArea.X ||
                mediaBounds.LowerLeftPrintableArea.Y > mediaBounds.UpperRightPrintableArea.Y)
                return mediaBounds.PageSize;

            return new Point2d(mediaBounds.UpperRightPrintableArea.X - mediaBounds.LowerLeftPrintableArea.X,
                mediaBounds.UpperRightPrintableArea.Y - mediaBounds.LowerLeftPrintableArea.Y);
        }

        internal static MediaBounds Revise(this MediaBounds mediaBounds)
        {
            if (mediaBounds.LowerLeftPrintableArea.X > mediaBounds.UpperRightPrintableArea.X)
            {
                // Zeroing both X values collapses an inverted horizontal span to width zero; the Y
                // block below does the same vertically.
                mediaBounds.LowerLeftPrintableArea = new Point2d(0,
                    mediaBounds.LowerLeftPrintableArea.Y);
                mediaBounds.UpperRightPrintableArea = new Point2d(0,
                    mediaBounds.UpperRightPrintableArea.Y);
            }

            if (mediaBounds.LowerLeftPrintableArea.Y>mediaBounds.UpperRightPrintableArea.Y)
            {
                mediaBounds.LowerLeftPrintableArea = new Point2d(mediaBounds.LowerLeftPrintableArea.X,
                    0);
                mediaBounds.UpperRightPrintableArea = new Point2d(mediaBounds.UpperRightPrintableArea.X,
                    0);
            }

            var pageLength = mediaBounds.PageSize.X * mediaBounds.PageSize.X +
                        mediaBounds.PageSize.Y * mediaBounds.PageSize.Y;
            var x = mediaBounds.UpperRightPrintableArea.X - mediaBounds.LowerLeftPrintableArea.X;
            var y = mediaBounds.UpperRightPrintableArea.Y - mediaBounds.LowerLeftPrintableArea.Y;
            
            // Example: a 200 by 100 page gives 50000 and a threshold of 30000. Corners (5,5) and
            // (50,50) give 45 squared plus 45 squared, which is 4050. That is below the threshold,
            // so the upper-right corner becomes (150,50).
            if (x * x + y * y < pageLength * DistanceRatio)
                mediaBounds.UpperRightPrintableArea =
                    new Point2d(mediaBounds.PageSize.X - mediaBounds.UpperRightPrintableArea.X,
                        mediaBounds.PageSize.Y - mediaBounds.UpperRightPrintableArea.Y);
            return mediaBounds;
        }
    }
}
