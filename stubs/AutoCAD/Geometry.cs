/*
 * Stand-in for the CAD program's geometry classes (Autodesk.AutoCAD.Geometry): mutable points,
 * vectors and 4x4 affine matrices with the members the plug-in calls, computed for real.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Tolerance
    {
        internal double EqualPoint;
        internal double EqualVector;

        public static Tolerance Global
        {
            get { return new Tolerance { EqualPoint = 1e-10, EqualVector = 1e-12 }; }
        }
    }

    public struct Point3d
    {
        double x, y, z;

        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }

        public void Set(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        /// <summary>
        /// Changes this point in place, unlike AutoCAD's Point3d.TransformBy, which leaves the
        /// point unchanged and returns the moved one.
        /// </summary>
        public void TransformBy(Matrix3d matrix) { this = matrix * this; }

        public double DistanceTo(Point3d point) { return GetVectorTo(point).Length; }

        public Vector3d GetAsVector() { return new Vector3d(x, y, z); }

        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.x + v.X, p.y + v.Y, p.z + v.Z); }

        internal Vector3d GetVectorTo(Point3d point) { return new Vector3d(point.x - x, point.y - y, point.z - z); }

        public override string ToString() { return Text.Of(x, y, z); }
    }

    public struct Vector3d
    {
        double x, y, z;

        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }
        /// <summary>
        /// Length, DotProduct and MultiplyBy are internal here, unlike AutoCAD's Vector3d, where
        /// they are public.
        /// </summary>
        internal double Length { get { return Math.Sqrt(x * x + y * y + z * z); } }

        internal double DotProduct(Vector3d v) { return x * v.x + y * v.y + z * v.z; }

        public Vector3d CrossProduct(Vector3d v)
        {
            return new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        }

        /// <summary>Makes this vector unit length; one shorter than the tolerance stays as it is.</summary>
        public void Normalize(Tolerance tolerance)
        {
            double length = Length;
            if (length > tolerance.EqualVector)
                this = MultiplyBy(1.0 / length);
        }

        /// <summary>The arbitrary-axis rule: Z cross this vector, or Y cross it where it lies near Z.</summary>
        public Vector3d GetPerpendicularVector()
        {
            Vector3d unit = this;
            unit.Normalize(Tolerance.Global);
            Vector3d perpendicular = (Math.Abs(unit.x) < 1.0 / 64.0 && Math.Abs(unit.y) < 1.0 / 64.0)
                ? new Vector3d(0, 1, 0).CrossProduct(unit)
                : new Vector3d(0, 0, 1).CrossProduct(unit);
            perpendicular.Normalize(Tolerance.Global);
            return perpendicular;
        }

        /// <summary>Rotates and scales the vector; a vector is not moved.</summary>
        public void TransformBy(Matrix3d matrix) { this = matrix.Apply(this); }

        internal Vector3d MultiplyBy(double factor) { return new Vector3d(x * factor, y * factor, z * factor); }

        public static bool operator ==(Vector3d a, Vector3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z).Length <= Tolerance.Global.EqualVector; }
        public static bool operator !=(Vector3d a, Vector3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector3d && this == (Vector3d)obj; }
        public override int GetHashCode() { return 0; }

        public override string ToString() { return Text.Of(x, y, z); }
    }

    public struct CoordinateSystem3d
    {
        internal CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis, Vector3d zAxis)
        {
            Origin = origin; Xaxis = xAxis; Yaxis = yAxis; Zaxis = zAxis;
        }

        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
        public Vector3d Zaxis { get; }
    }

    /// <summary>
    /// An affine 4x4 matrix; its last row is always 0 0 0 1, so only the upper three rows are
    /// kept: the columns are the images of the X, Y and Z axes and of the origin.
    /// </summary>
    public struct Matrix3d
    {
        double a00, a01, a02, a03, a10, a11, a12, a13, a20, a21, a22, a23;

        static Matrix3d FromColumns(Vector3d x, Vector3d y, Vector3d z, Point3d origin)
        {
            return new Matrix3d
            {
                a00 = x.X, a01 = y.X, a02 = z.X, a03 = origin.X,
                a10 = x.Y, a11 = y.Y, a12 = z.Y, a13 = origin.Y,
                a20 = x.Z, a21 = y.Z, a22 = z.Z, a23 = origin.Z,
            };
        }

        public CoordinateSystem3d CoordinateSystem3d
        {
            get
            {
                return new CoordinateSystem3d(new Point3d(a03, a13, a23),
                    new Vector3d(a00, a10, a20), new Vector3d(a01, a11, a21), new Vector3d(a02, a12, a22));
            }
        }

        public void SetToIdentity()
        {
            this = FromColumns(new Vector3d(1, 0, 0), new Vector3d(0, 1, 0), new Vector3d(0, 0, 1), new Point3d());
        }

        public void SetToTranslation(Vector3d vector)
        {
            SetToIdentity();
            a03 = vector.X; a13 = vector.Y; a23 = vector.Z;
        }

        public void SetToScaling(double scale, Point3d center)
        {
            Vector3d shift = center.GetAsVector().MultiplyBy(1 - scale);
            this = FromColumns(new Vector3d(scale, 0, 0), new Vector3d(0, scale, 0), new Vector3d(0, 0, scale), new Point3d() + shift);
        }

        /// <summary>Turns counter-clockwise by angle about the axis through center.</summary>
        public void SetToRotation(double angle, Vector3d axis, Point3d center)
        {
            axis.Normalize(Tolerance.Global);
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            double x = axis.X, y = axis.Y, z = axis.Z;
            Matrix3d rotation = FromColumns(
                new Vector3d(t * x * x + c, t * x * y + s * z, t * x * z - s * y),
                new Vector3d(t * x * y - s * z, t * y * y + c, t * y * z + s * x),
                new Vector3d(t * x * z + s * y, t * y * z - s * x, t * z * z + c),
                new Point3d());
            Point3d moved = rotation * center;
            rotation.a03 = center.X - moved.X; rotation.a13 = center.Y - moved.Y; rotation.a23 = center.Z - moved.Z;
            this = rotation;
        }

        /// <summary>
        /// Maps the first frame onto the second: fromOrigin + a*fromX + b*fromY + c*fromZ goes to
        /// toOrigin + a*toX + b*toY + c*toZ.
        /// </summary>
        public void SetToAlignCoordinateSystem(Point3d fromOrigin, Vector3d fromXAxis, Vector3d fromYAxis, Vector3d fromZAxis,
            Point3d toOrigin, Vector3d toXAxis, Vector3d toYAxis, Vector3d toZAxis)
        {
            Matrix3d from = FromColumns(fromXAxis, fromYAxis, fromZAxis, fromOrigin);
            from.Invert();
            this = FromColumns(toXAxis, toYAxis, toZAxis, toOrigin).Apply(from);
        }

        public void Invert()
        {
            double det = a00 * (a11 * a22 - a12 * a21) - a01 * (a10 * a22 - a12 * a20) + a02 * (a10 * a21 - a11 * a20);
            if (Math.Abs(det) < 1e-300)
                throw new Runtime.Exception("Die Matrix ist nicht umkehrbar.");
            Matrix3d inverse = new Matrix3d
            {
                a00 = (a11 * a22 - a12 * a21) / det, a01 = (a02 * a21 - a01 * a22) / det, a02 = (a01 * a12 - a02 * a11) / det,
                a10 = (a12 * a20 - a10 * a22) / det, a11 = (a00 * a22 - a02 * a20) / det, a12 = (a02 * a10 - a00 * a12) / det,
                a20 = (a10 * a21 - a11 * a20) / det, a21 = (a01 * a20 - a00 * a21) / det, a22 = (a00 * a11 - a01 * a10) / det,
            };
            Point3d shift = inverse * new Point3d(a03, a13, a23);
            inverse.a03 = -shift.X; inverse.a13 = -shift.Y; inverse.a23 = -shift.Z;
            this = inverse;
        }

        public static Point3d operator *(Matrix3d m, Point3d p)
        {
            return new Point3d(m.a00 * p.X + m.a01 * p.Y + m.a02 * p.Z + m.a03,
                m.a10 * p.X + m.a11 * p.Y + m.a12 * p.Z + m.a13,
                m.a20 * p.X + m.a21 * p.Y + m.a22 * p.Z + m.a23);
        }

        internal Vector3d Apply(Vector3d v)
        {
            return new Vector3d(a00 * v.X + a01 * v.Y + a02 * v.Z, a10 * v.X + a11 * v.Y + a12 * v.Z, a20 * v.X + a21 * v.Y + a22 * v.Z);
        }

        /// <summary>This matrix after the other one.</summary>
        internal Matrix3d Apply(Matrix3d other)
        {
            CoordinateSystem3d cs = other.CoordinateSystem3d;
            return FromColumns(Apply(cs.Xaxis), Apply(cs.Yaxis), Apply(cs.Zaxis), this * cs.Origin);
        }
    }

    public class Point3dCollection : List<Point3d>
    {
    }

    /// <summary>How the stand-in host writes numbers and points: invariant, at most 10 decimals.</summary>
    internal static class Text
    {
        public static string Of(double value)
        {
            return (Math.Round(value, 10) + 0.0).ToString(CultureInfo.InvariantCulture);
        }

        public static string Of(double x, double y, double z)
        {
            return "(" + Of(x) + "," + Of(y) + "," + Of(z) + ")";
        }
    }
}
