/*
 * Represents a segment as two indices into a point array shared with other segments, plus two
 * further indices, R and L, that travel with it. Equality ignores direction, so (3,8) equals
 * (8,3), while < and > compare the stored pair lexicographically; Flip puts the smaller index
 * first so both views agree. VectorTo gives the perpendicular offset from this line to a point or
 * another line, and GetMiddlePlain turns that offset into a unit normal and a plane halfway
 * between.
 */
using System;

namespace Calsaria.Support.Maths
{
    class CLine
    {
        static int _undf = CISO1101._undf;
        public int m_anIndexR;
        public int m_anIndexL;

        /// <summary>
        /// Equal to 0.1 degree in radians.
        /// </summary>
        static double PhiTolerance = 0.1 * (System.Math.PI / 180.0);
        /// <summary>
        /// Length at or below which VectorTo treats a segment as degenerate.
        /// </summary>
        static double IdentityTolerance = 0.000001;
        private CVector[] m_pPoint;
        public int[] m_anIndex = new int[2];

        public CLine()
        {
             m_anIndex[0] = _undf;
             m_anIndex[1] = _undf;

             m_anIndexR = _undf;
             m_anIndexL = _undf;
        }

        public CLine(int nIndex0, int nIndex1, int nIndexR, int nIndexL, CVector[] pPoint)
        {
            m_pPoint = pPoint;
            m_anIndex[0] = nIndex0;
            m_anIndex[1] = nIndex1;
            m_anIndexR = nIndexR;
            m_anIndexL = nIndexL;
        }

        /// <summary>
        /// A null or differently typed obj falls back to base.Equals, that is, reference identity.
        /// Otherwise the pair matches in either order.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj?.GetType() != this.GetType())
                return base.Equals(obj);
            CLine l2 = (CLine)obj;
            if (m_anIndex[0] == l2.m_anIndex[0] && m_anIndex[1] == l2.m_anIndex[1])
                return true;
            return (m_anIndex[0] == l2.m_anIndex[1] && m_anIndex[1] == l2.m_anIndex[0]);
        }

        /// <summary>
        /// Symmetric in the two indices, as Equals is.
        /// </summary>
        public override int GetHashCode()
        {
            return m_anIndex[0] ^ m_anIndex[1];
        }

        public static bool operator ==(CLine l1, CLine l2)
        {
            // The static object.Equals checks for null on either side before it calls the
            // override, so comparing with null does not throw.
            return Equals(l1, l2);
        }

        public static bool operator !=(CLine l1, CLine l2)
        {
            return !Equals(l1, l2);
        }

        public static bool operator <(CLine l1, CLine l2)
        {
            if (l1.m_anIndex[0] < l2.m_anIndex[0])
                return true;
            if (l1.m_anIndex[0] == l2.m_anIndex[0] && l1.m_anIndex[1] < l2.m_anIndex[1])
                return true;
            return false;
        }

        public static bool operator >(CLine l1, CLine l2)
        {
            if (l2.m_anIndex[0] < l1.m_anIndex[0])
                return true;
            if (l2.m_anIndex[0] == l1.m_anIndex[0] && l2.m_anIndex[1] < l1.m_anIndex[1])
                return true;
            return false;
        }

        public void Flip()
        {
            // Example: (5,2) with R=7 and L=9 becomes (2,5) with R=9 and L=7, so reversing
            // direction exchanges the right and left indices. The recursive Flip on the temporary
            // line does nothing, because its pair is already ordered.
            if (m_anIndex[1] < m_anIndex[0])
            {
                CLine line = new CLine(m_anIndex[1], m_anIndex[0], m_anIndexL, m_anIndexR, m_pPoint);
                line.Flip();
                m_anIndex[0] = line.m_anIndex[0];
                m_anIndex[1] = line.m_anIndex[1];
                m_anIndexR = line.m_anIndexR;
                m_anIndexL = line.m_anIndexL;
            }
        }

        public CVector VectorTo(CLine l2)
        {
            CVector v = new CVector();
            CVector lThis = m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]];
            CVector lOther;

            // A degenerate segment on either side returns the default-constructed v.
            if (lThis.Abs() <= IdentityTolerance) return v;
            lOther = l2.m_pPoint[l2.m_anIndex[1]] - l2.m_pPoint[l2.m_anIndex[0]];
            if (lOther.Abs() <= IdentityTolerance) return v;

            CVector cross = lOther ^ lThis;
            // |a×b|/(|a||b|) is the sine of the angle between the directions. Near parallel, the
            // common normal is ill defined, so the perpendicular to l2's start point is used
            // instead.
            if (cross.Abs() / lThis.Abs() / lOther.Abs() < PhiTolerance)
            {
                v = VectorTo(l2.m_pPoint[l2.m_anIndex[0]]);
            }
            else
            {
                cross /= cross.Abs();
                // Projects the offset from this start point to the other's onto the unit common
                // normal, so v points from this line to l2 as in the parallel case.
                v = cross * (cross * (l2.m_pPoint[l2.m_anIndex[0]] - m_pPoint[m_anIndex[0]]));
            }
            return v;
        }

        /// <summary>
        /// Removes from (point − start) its component along the unit direction, which leaves the
        /// perpendicular from the line to the point. Example: start (0,0,0), end (2,0,0) and point
        /// (1,3,0) give (1,3,0) − (1,0,0) = (0,3,0).
        /// </summary>
        public CVector VectorTo(CVector v2)
        {
            CVector v = v2 - m_pPoint[m_anIndex[0]];
            CVector l = m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]];
            l /= l.Abs();
            return v - l * (l * v);
        }

        /// <summary>
        /// Outputs the unit offset, turned so that Z ≥ 0, in vNEM. Returns d of the plane n·x = d
        /// through the midpoint of this start point and the point at vL's first index. Example: n =
        /// (0,0,1) with the points at z = 0 and z = 4 gives d = 2.
        /// </summary>
        public double GetMiddlePlain(CLine vL, ref CVector vNEM)
        {
            CVector vInfluence = VectorTo(vL);
            vInfluence /= vInfluence.Abs();
            if (vInfluence.Z < 0)
            {
                vInfluence *= -1;
            }
            vNEM = vInfluence;
            return (m_pPoint[m_anIndex[0]] + m_pPoint[vL.m_anIndex[0]]) * vInfluence / 2.0;
        }
    }
}
