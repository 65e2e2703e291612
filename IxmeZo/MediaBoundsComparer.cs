/*
 * Orders MediaBounds by the printable size from GetPrintableArea. Landscape sizes sort before
 * portrait ones. Within a group, landscape sizes compare width then height, and portrait sizes
 * compare height then width, both ascending. The nested Margin struct and GetValidPrintableArea
 * describe margins taken from corner points and the size left after subtracting them.
 */
using System.Collections.Generic;
using Solvania.Gscad.PlottingServices;

namespace IxmeZo
{
    internal class MediaBoundsComparer : IComparer<MediaBounds>
    {
        public static readonly MediaBoundsComparer Default = new MediaBoundsComparer();

        /// <summary>
        /// A margin is valid only when lowerLeft is not after upperRight by Point2dComparer, which
        /// checks X first. So (1,5) against (2,3) counts as valid despite the larger Y; otherwise
        /// all four sides are zero.
        /// </summary>
        private struct Margin : System.IComparable<Margin>
        {
            public Margin(Solvania.Gscad.Geometry.Point2d lowerLeft, Solvania.Gscad.Geometry.Point2d upperRight)
            {
                var valid = Point2dComparer.Default.Compare(lowerLeft, upperRight) <= 0;

                Left = valid ? lowerLeft.X : 0.0;
                Top = valid ? upperRight.Y : 0.0;
                Right = valid ? upperRight.X : 0.0;
                Bottom = valid ? lowerLeft.Y : 0.0;
            }

            public double Left { get; }

            public double Top { get; }

            public double Right { get; }

            public double Bottom { get; }

            /// <summary>
            /// Margins are ordered by the sum of all four sides, not side by side.
            /// </summary>
            public int CompareTo(Margin other)
            {
                var total = Left + Right + Top + Bottom;
                var otherTotal = other.Left + other.Right + other.Top + other.Bottom;

                return total.CompareTo(otherTotal);
            }
        }

        public int Compare(MediaBounds l, MediaBounds r)
        {
            var leftPrintableArea = l.GetPrintableArea();
            var rightPrintableArea = r.GetPrintableArea();

            // The test is strict, so a square area such as 210 by 210 counts as portrait.
            var leftLandscape = leftPrintableArea.X > leftPrintableArea.Y;
            var rightLandscape = rightPrintableArea.X > rightPrintableArea.Y;

            if (leftLandscape && !rightLandscape)
            {
                return -1;
            }

            if (!leftLandscape && rightLandscape)
            {
                return 1;
            }

            if (leftLandscape)
            {
                var xResult = leftPrintableArea.X.CompareTo(rightPrintableArea.X);

                return xResult != 0 ? xResult : leftPrintableArea.Y.CompareTo(rightPrintableArea.Y);
            }

            var yResult = leftPrintableArea.Y.CompareTo(rightPrintableArea.Y);

            return yResult != 0 ? yResult : leftPrintableArea.X.CompareTo(rightPrintableArea.X);
        }


        /// <summary>
        /// Page size minus both horizontal and both vertical margins, giving the width and height
        /// left for printing.
        /// </summary>
        private Solvania.Gscad.Geometry.Point2d GetValidPrintableArea(Solvania.Gscad.Geometry.Point2d pageSize, Margin margin)
        {
            return new Solvania.Gscad.Geometry.Point2d(pageSize.X - margin.Left - margin.Right, pageSize.Y - margin.Top - margin.Bottom);
        }

    }
}
