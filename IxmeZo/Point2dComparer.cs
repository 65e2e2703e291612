/*
 * Orders points lexicographically: X first, with Y deciding only ties. Margin uses it to check its
 * corners.
 */
using System.Collections.Generic;
using Solvania.Gscad.Geometry;

namespace IxmeZo
{
    internal class Point2dComparer : IComparer<Point2d>
    {
        public static readonly Point2dComparer Default = new Point2dComparer();

        public int Compare(Point2d l, Point2d r)
        {
            var result = l.X.CompareTo(r.X);

            return result == 0 ? l.Y.CompareTo(r.Y) : result;
        }
    }
}
