/*
 * Represents a triangle as three indices into a point array shared with other triangles and
 * answers geometric questions about its plane. Equality, hashing and ordering compare the indices
 * position by position, so the same corners in another order form a different triangle. Flip
 * rotates the indices until the smallest comes first; this keeps the cyclic order and therefore
 * the direction of the normal. Each geometric method rebuilds the normal from the cross product of
 * two edges on every call.
 */
using System;

namespace Calsaria.Support.Maths
{
    class CTriangle
    {
        static int _undf = CISO1101._undf;
        private CVector[] m_pPoint;
        public int[] m_anIndex = new int[3];

        public CTriangle()
        {
             m_anIndex[0] = _undf;
             m_anIndex[1] = _undf;
             m_anIndex[2] = _undf;
        }

        public CTriangle(int nIndex0, int nIndex1, int nIndex2, CVector[] pPoint)
        {
            m_pPoint = pPoint;
            // Rejects any two corners whose points compare equal under CVector's ==, which
            // includes the same index given twice. Collinear points pass.
            if (m_pPoint[nIndex0] == m_pPoint[nIndex1] || m_pPoint[nIndex0] == m_pPoint[nIndex2] || m_pPoint[nIndex1] == m_pPoint[nIndex2])
            {
                throw new System.Exception("Triangle has identical points");
            }
            m_anIndex[0] = nIndex0;
            m_anIndex[1] = nIndex1;
            m_anIndex[2] = nIndex2;
        }

        public override bool Equals(object obj)
        {
            if (obj?.GetType() != this.GetType())
                return base.Equals(obj);
            CTriangle t2 = (CTriangle)obj;
            return (m_anIndex[0] == t2.m_anIndex[0]
                && m_anIndex[1] == t2.m_anIndex[1]
                && m_anIndex[2] == t2.m_anIndex[2]);
        }

        public override int GetHashCode()
        {
            // Order-dependent like Equals, so equal triangles get equal hashes.
            return (m_anIndex[0] * 31 + m_anIndex[1]) * 31 + m_anIndex[2];
        }

        public static bool operator ==(CTriangle t1, CTriangle t2)
        {
            return Equals(t1, t2);
        }

        public static bool operator !=(CTriangle t1, CTriangle t2)
        {
            return !Equals(t1, t2);
        }

        public static bool operator <(CTriangle t1, CTriangle t2)
        {
            if ((t1.m_anIndex[0] < t2.m_anIndex[0])
                || (t1.m_anIndex[0] == t2.m_anIndex[0] && t1.m_anIndex[1] < t2.m_anIndex[1])
                || (t1.m_anIndex[0] == t2.m_anIndex[0] && t1.m_anIndex[1] == t2.m_anIndex[1] && t1.m_anIndex[2] < t2.m_anIndex[2]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool operator >(CTriangle t1, CTriangle t2)
        {
            if ((t2.m_anIndex[0] < t1.m_anIndex[0])
                || (t2.m_anIndex[0] == t1.m_anIndex[0] && t2.m_anIndex[1] < t1.m_anIndex[1])
                || (t2.m_anIndex[0] == t1.m_anIndex[0] && t2.m_anIndex[1] == t1.m_anIndex[1] && t2.m_anIndex[2] < t1.m_anIndex[2]))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Flip()
        {
            // Example: (7,3,5) rotates to (3,5,7), and the recursive call stops because 3 is
            // already first. The temporary triangle passes through the checking constructor.
            if (m_anIndex[1] < m_anIndex[0] || m_anIndex[2] < m_anIndex[0])
            {
                CTriangle tri = new CTriangle(m_anIndex[1], m_anIndex[2], m_anIndex[0], m_pPoint);
                tri.Flip();
                m_anIndex[0] = tri.m_anIndex[0];
                m_anIndex[1] = tri.m_anIndex[1];
                m_anIndex[2] = tri.m_anIndex[2];
            }
        }

        /// <summary>
        /// Projects vP onto the plane, then sums the areas of the three triangles that the
        /// projection forms with the edges. For a point inside, the sum equals the full area; for a
        /// point outside, it exceeds it, and tol bounds the relative excess. Example: with corners
        /// (0,0,0), (1,0,0) and (0,1,0), point (0.25,0.25,5) gives an excess of 0, while (1,1,0)
        /// gives 1.5/0.5 − 1 = 2. With tol = 0, even an inside point fails, since 0 is not below 0.
        /// </summary>
        public bool PointInPlain(CVector vP, double tol)
        {
            // calculate area of triangle
            CVector vCross = (m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]]) ^ (m_pPoint[m_anIndex[2]] - m_pPoint[m_anIndex[0]]);
            double dArea = 0.5 * vCross.Abs();
            // calculate area of all three partial triangles where the mantle point lies inside
            // normal vector in the plain

            vCross /= vCross.Abs();
            // point is projected on the plain of the triangle
            CVector vMantlePoint = vP + vCross * (vCross * (m_pPoint[m_anIndex[0]] - vP));
            double dPartialArea = 0.0;
            for (int i = 0; i < 3; i++)
            {
                dPartialArea += 0.5 * ((m_pPoint[m_anIndex[i]] - vMantlePoint) ^ (m_pPoint[m_anIndex[(i + 1) % 3]] - vMantlePoint)).Abs();
            }
            if ((dPartialArea / dArea - 1.0) < tol)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public CVector GetNormalVector()
        {
            CVector vCross = (m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]]) ^ (m_pPoint[m_anIndex[2]] - m_pPoint[m_anIndex[0]]);
            // Collinear corners produce a zero cross product, which is returned without division.
            // Otherwise the normal follows the right-hand rule over corners 0, 1 and 2.
            if (vCross.Abs() > 0.0)
            {
                vCross /= vCross.Abs();
            }
            return vCross;
        }

        public double DistancePointFromPlain(CVector vP)
        {
            CVector vCross = (m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]]) ^ (m_pPoint[m_anIndex[2]] - m_pPoint[m_anIndex[0]]);
            vCross /= vCross.Abs();
            if (vCross.Z < 0.0)
            {
                vCross *= -1.0;
            }
            return System.Math.Abs(vCross * (vP - m_pPoint[m_anIndex[0]]));
        }

        /// <summary>
        /// The edge order is reversed from GetNormalVector, but turning the normal so that Z ≥ 0
        /// makes the result independent of it. Returns d of the plane n·x = d through the midpoint
        /// of vP and corner 0. Example: corners in z = 0 with corner 0 at the origin and vP =
        /// (0,0,4) give n = (0,0,1) and d = 2.
        /// </summary>
        public double GetMiddlePlain(CVector vP, ref CVector vNEM)
        {
            CVector vCross = (m_pPoint[m_anIndex[2]] - m_pPoint[m_anIndex[0]]) ^ (m_pPoint[m_anIndex[1]] - m_pPoint[m_anIndex[0]]);
            vCross /= vCross.Abs();
            if (vCross.Z < 0.0)
            {
                vCross *= -1.0;
            }
            vNEM = vCross;
            return (vP + m_pPoint[m_anIndex[0]]) * vCross / 2.0;
        }
    }
}
