// Stand-in for the CAD host's Solvania.Gscad.Geometry: points, vectors, extents and the transforms
// the parts use (displacement and uniform scaling; no rotation).
using System;
using Newtonsoft.Json;

namespace Solvania.Gscad.Geometry
{
    public struct Point2d
    {
        public static readonly Point2d Origin = new Point2d(0, 0);

        [JsonConstructor]
        public Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }

        public double[] ToArray() => new[] { X, Y };

    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    public struct Point3d
    {
        public static readonly Point3d Origin = new Point3d(0, 0, 0);

        [JsonConstructor]
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0)
        {
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }

        public Vector3d GetAsVector() => new Vector3d(X, Y, Z);

        public double DistanceTo(Point3d other) =>
            Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));

        public Point3d TransformBy(Matrix3d matrix) => matrix.Apply(this);

        public static Point3d operator *(Point3d p, double factor) => new Point3d(p.X * factor, p.Y * factor, p.Z * factor);

        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);

        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);

    }

    public struct Scale3d
    {
        public Scale3d(double factor)
        {
            X = Y = Z = factor;
        }

        public double X { get; }

        public double Y { get; }

        public double Z { get; }
    }

    /// <summary>
    /// A uniform scaling about the origin followed by a displacement: p' = p * Scale + Offset.
    /// </summary>
    public struct Matrix3d
    {
        private Matrix3d(double scale, Vector3d offset)
        {
            Scale = scale;
            Offset = offset;
        }

        internal double Scale { get; }

        internal Vector3d Offset { get; }

        internal static Matrix3d Placement(Point3d position, double scale) => new Matrix3d(scale, position.GetAsVector());

        public static Matrix3d Displacement(Vector3d vector) => new Matrix3d(1, vector);

        public double GetScale() => Scale;

        internal Point3d Apply(Point3d p) => p * Scale + Offset;
    }

    public struct Extents2d
    {
        public Extents2d(Point2d min, Point2d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point2d MinPoint { get; }

        public Point2d MaxPoint { get; }
    }

    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; }

        public Point3d MaxPoint { get; }

        /// <summary>
        /// The smallest extents holding both.
        /// </summary>
        internal Extents3d Union(Extents3d other) => new Extents3d(
            new Point3d(Math.Min(MinPoint.X, other.MinPoint.X), Math.Min(MinPoint.Y, other.MinPoint.Y), Math.Min(MinPoint.Z, other.MinPoint.Z)),
            new Point3d(Math.Max(MaxPoint.X, other.MaxPoint.X), Math.Max(MaxPoint.Y, other.MaxPoint.Y), Math.Max(MaxPoint.Z, other.MaxPoint.Z)));

        internal Extents3d TransformBy(Matrix3d matrix) => new Extents3d(matrix.Apply(MinPoint), matrix.Apply(MaxPoint));
    }
}
