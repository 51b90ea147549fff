/*
 * Holds a mutable three-dimensional vector with the usual arithmetic written as operators. Dot
 * product, scaling and division by a number go through *, /, + and −, and ^ gives the cross
 * product. Each of these returns a new CVector, while Normalize and Roll overwrite this instance.
 * Equality and hashing compare the three components exactly.
 */
using System;

namespace Calsaria.Support.Maths
{
    /// <summary>
    /// Vector in three dimensions. Operators return new objects; Normalize and Roll change this one.
    /// </summary>
    public class CVector
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public CVector()
        {
        }

        public CVector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Length of the vector
        /// </summary>
        public double Abs()
        {
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public double Magnitude
        {
            get { return Abs(); }
        }

        /// <summary>
        /// Scales this vector to length 1
        /// </summary>
        public void Normalize()
        {
            // A zero-length vector makes d zero, so all three components become NaN.
            double d = Abs();
            X /= d;
            Y /= d;
            Z /= d;
        }

        /// <summary>
        /// Angle between this vector and v in radians
        /// </summary>
        public double Angle(CVector v)
        {
            // Rounding can push c slightly past ±1, where Acos returns NaN, so it is clamped
            // first. A zero-length vector still yields NaN.
            double c = (this * v) / (Abs() * v.Abs());
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, c)));
        }

        /// <summary>
        /// Rotates this vector about the Z axis by rad radians
        /// </summary>
        public void Roll(double rad)
        {
            // The old X is needed for the new Y, so the new X is kept in a temporary. Z is
            // unchanged. For example, (1, 0, 0) rolled by π/2 gives about (0, 1, 0).
            double x = X * Math.Cos(rad) - Y * Math.Sin(rad);
            Y = X * Math.Sin(rad) + Y * Math.Cos(rad);
            X = x;
        }

        public double Distance(CVector v)
        {
            return (this - v).Abs();
        }

        public static CVector operator +(CVector a, CVector b)
        {
            return new CVector(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static CVector operator -(CVector a, CVector b)
        {
            return new CVector(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>
        /// Cross product
        /// </summary>
        public static CVector operator ^(CVector a, CVector b)
        {
            // For example, (1, 0, 0) ^ (0, 1, 0) = (0, 0, 1). In C#, ^ binds more loosely than +
            // and ==, so write (a ^ b) + c with its parentheses.
            return new CVector(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>
        /// Dot product
        /// </summary>
        public static double operator *(CVector a, CVector b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        /// <summary>
        /// Only vector * number is declared here, so a scaling is written as v * 2.0, not 2.0 * v.
        /// </summary>
        public static CVector operator *(CVector a, double d)
        {
            return new CVector(a.X * d, a.Y * d, a.Z * d);
        }

        public static CVector operator /(CVector a, double d)
        {
            return new CVector(a.X / d, a.Y / d, a.Z / d);
        }

        public static bool operator ==(CVector a, CVector b)
        {
            // Two null references compare equal, and a single null compares unequal.
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            // Components are compared exactly, so results that differ only by rounding are
            // unequal.
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(CVector a, CVector b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == (obj as CVector);
        }

        public override int GetHashCode()
        {
            // Equal components give equal hashes, but X, Y and Z are settable, so a vector must
            // not be changed while it is a key in a hash table.
            return X.GetHashCode() ^ (Y.GetHashCode() << 1) ^ (Z.GetHashCode() << 2);
        }
    }
}
