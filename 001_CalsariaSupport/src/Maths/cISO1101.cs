/*
 * Fits a minimum-zone reference line or plane to measured points and returns it as coefficients of
 * z = a + b·y − c·x, plus the arctangents of b and c. The fit is the surface whose largest
 * perpendicular gap to the opposite side of the points' hull is smallest. The two-array
 * constructor sorts the points by Y, builds upper and lower 2D hull chains and tests each chain
 * edge against the other chain. The three-array constructor first checks whether the XY
 * projections lie on one line; if so it rotates them onto one axis and reuses the 2D path through
 * a nested instance. Otherwise it triangulates upper and lower 3D envelopes and compares
 * triangle–point and edge–edge candidates. All working arrays, state markers and maps are instance
 * fields, filled in a fixed order: Initialize_3D, then both BuildEnvelope calls, then the
 * candidate searches.
 */
using System;
using System.Collections.Generic;
using Calsaria.Support.Collections;

namespace Calsaria.Support.Maths
{
    /// <summary>
    /// Holds the result and all working state of one fit. Each fitting constructor runs the whole
    /// computation, so an instance is complete once constructed and is never refit.
    /// </summary>
    public class CISO1101
    {
        /// <summary>
        /// Upper bound on the point count for the 3D search. When nSize exceeds 999,
        /// CalculateISO1101_3D returns without fitting and keeps the zeroed coefficients from
        /// Initialize_3D.
        /// </summary>
        int MAX_NBRSTEPS = 999;
        /// <summary>
        /// Result coefficients a, b and c of z = a + b·y − c·x, with c equal to 0 for a 2D fit;
        /// read through the getters.
        /// </summary>
        private double[] m_dISO1101Coeff = new double[3];
        /// <summary>
        /// Tilt angles of the result, the arctangents of b and c; they stay 0 when the
        /// coefficient-only constructor is used.
        /// </summary>
        private double m_dISO1101_PhiX;
        private double m_dISO1101_PhiY;
        /// <summary>
        /// Number of points taken from the input arrays; every per-point array below has this
        /// length.
        /// </summary>
        private int m_nXYZSize;

        /// <summary>
        /// Input points as vectors. The 2D path stores them sorted by Y with X set to 0, and all
        /// index-based state refers to positions in this array.
        /// </summary>
        private CVector[] m_pPoint;
        /// <summary>
        /// Signed deviation of each point from the reference plane A + B·y − C·x, measured along
        /// the plane's unit normal.
        /// </summary>
        private double[] m_pD;
        /// <summary>
        /// Per-point state for the upper envelope (m_pUp) and the lower one (m_pDown): _undf means
        /// not yet reached, _cx_none excluded, _cx_open a hull vertex not yet revolved around,
        /// _cx_done finished.
        /// </summary>
        private int[] m_pUp;
        private int[] m_pDown;
        /// <summary>
        /// Azimuth of each point around the current pivot within the reference plane, in radians on
        /// [0, 2π). It is measured from the first edge of the revolve, and the pivot itself gets
        /// −1.
        /// </summary>
        private double[] m_pPhiUpperEnv;
        private double[] m_pPhiLowerEnv;
        /// <summary>
        /// For each hull vertex, the point of the edge its revolve continues from (start) and the
        /// point at which the revolve closes (end); each is a point index or _undf.
        /// </summary>
        private int[] m_pStartUpperEnv;
        private int[] m_pEndUpperEnv;
        private int[] m_pStartLowerEnv;
        private int[] m_pEndLowerEnv;

        /// <summary>
        /// Shared marker for an undefined index, state or distance. −1 cannot clash with an array
        /// index or a vector length.
        /// </summary>
        public static int _undf = -1;
        private static int _cx_none = 0;
        private static int _cx_done = 1;
        private static int _cx_open = 2;
        /// <summary>
        /// Direction selectors: 1 picks the upper envelope's arrays and maps, −1 the lower;
        /// multiplying by _dr_opposite switches to the other envelope.
        /// </summary>
        private static int _dr_up = 1;
        private static int _dr_down = -1;
        private static int _dr_opposite = -1;

        /// <summary>
        /// Radius within which undecided points near a new hull vertex are excluded; 10e-3 equals
        /// 0.01.
        /// </summary>
        private static double _d_tol = 10e-3;
        /// <summary>
        /// Tolerance passed to PointInPlain when dropping undecided points that lie on a new
        /// triangle's plane (0.05).
        /// </summary>
        private static double _A_tol = 50e-3;
        /// <summary>
        /// Largest allowed angle between a new envelope triangle's normal and the reference normal,
        /// 85° in radians; a steeper face ends the revolve.
        /// </summary>
        private static double _PhiNEmx = 85.0 * Math.PI / 180.0;
        /// <summary>
        /// 10E-14 equals 1e-13. It serves as the threshold for a vanishing deviation spread, for a
        /// collinear XY fit and for zero-length vectors.
        /// </summary>
        private static double _plain_tol = 10E-14;
        /// <summary>
        /// Cosine difference below which two directions count as equally inclined (1e-20).
        /// </summary>
        private static double _inlcination_tol = 10E-21;

        /// <summary>
        /// Unit normal of the reference plane, (C, −B, 1) scaled by m_dFGcosAlpha; every
        /// inclination and azimuth test is measured against it.
        /// </summary>
        private CVector m_vFGnE = new CVector();
        /// <summary>
        /// Exclusion radius used by BuildEnvelope. Only Initialize_3D sets it (to _d_tol), so it
        /// stays 0 in the 2D path.
        /// </summary>
        private double m_dTolerance = 0.0;
        /// <summary>
        /// Reference plane z = A + B·y − C·x supplied by the caller; the 2D constructor forces C to
        /// 0.
        /// </summary>
        private double m_dFGA;
        private double m_dFGB;
        private double m_dFGC;
        /// <summary>
        /// 1/sqrt(1 + B² + C²): the Z component of the unit reference normal, and the factor that
        /// turns vertical offsets into perpendicular distances.
        /// </summary>
        private double m_dFGcosAlpha;
        /// <summary>
        /// Spread of m_pD between the largest positive and the most negative deviation. At or below
        /// _plain_tol it means all points lie on the reference plane; ten times it is the starting
        /// bound of the candidate searches.
        /// </summary>
        private double m_dHFGMax;

        /// <summary>
        /// Envelope triangles, one map per direction, keyed by their first vertex index after Flip.
        /// </summary>
        private Multimap<int, CTriangle> m_mmapIntTriangleUpperEnv = new Multimap<int, CTriangle>();
        private Multimap<int, CTriangle> m_mmapIntTriangleLowerEnv = new Multimap<int, CTriangle>();
        /// <summary>
        /// Triangle edges keyed by their first index, each carrying the vertices on either side;
        /// filled by BuildLineMap.
        /// </summary>
        private Multimap<int, CLine> m_mmapIntLineUpperEnv = new Multimap<int, CLine>();
        private Multimap<int, CLine> m_mmapIntLineLowerEnv = new Multimap<int, CLine>();

        private List<CVector> m_listUpperEnv = new List<CVector>(); //Upper Envelope (Upper Convex Hull)
        private List<CVector> m_listLowerEnv = new List<CVector>(); //Lower Envelope (Lower Convex Hull)

        /// <summary>
        /// Stores the given coefficients without fitting. The tilt angles stay 0 and no point
        /// arrays are allocated.
        /// </summary>
        public CISO1101(double dblCoeffA, double dblCoeffB, double dblCoeffC)
        {
            m_dISO1101Coeff[0] = dblCoeffA;
            m_dISO1101Coeff[1] = dblCoeffB;
            m_dISO1101Coeff[2] = dblCoeffC;
        }

        /// <summary>
        /// 2D fit: pY is the abscissa, pZ the ordinate, and the reference line is z = dFGA +
        /// dFGB·y. The points must be sorted by Y first, because the gift wrapping in
        /// CalculateISO1101_2D only walks forward through the array.
        /// </summary>
        public CISO1101(double[] pY, double[] pZ, int nSize, double dFGA, double dFGB)
        {
            m_nXYZSize = nSize;
            m_dFGA = dFGA;
            m_dFGB = dFGB;
            m_dFGC = 0.0;

            m_pPoint = new CVector[m_nXYZSize];

            // Selection sort by ascending Y: each pass takes the smallest Y not yet used. The
            // strict test lets the lowest index win on equal Y. Example: Y {3, 1, 2} gives the
            // order of indices 1, 2, 0.
            bool[] bSorted = new bool[m_nXYZSize];
            for (int i = 0; i < m_nXYZSize; i++)
            {
                bSorted[i] = false;
            }

            for (int i = 0; i < m_nXYZSize; i++)
            {
                int nIndex = -1;
                double yMin = double.MaxValue;
                for (int j = 0; j < m_nXYZSize; j++)
                {
                    if ((!bSorted[j]) && (pY[j] < yMin))
                    {
                        yMin = pY[j];
                        nIndex = j;
                    }
                }
                // nIndex stays −1 only when no unused Y compares below double.MaxValue, for
                // example a NaN entry; that slot of m_pPoint is then left null.
                if (nIndex >= 0)
                {
                    // With X fixed at 0, the cross products of differences in CalculateISO1101_2D
                    // have only an X component.
                    m_pPoint[i] = new CVector(0.0, pY[nIndex], pZ[nIndex]);
                    bSorted[nIndex] = true;
                }
            }

            // Initialize_2D resets the result and fills m_pD; CalculateISO1101_2D then overwrites
            // the coefficients.
            Initialize_2D();
            CalculateISO1101_2D();
        }

        /// <summary>
        /// Computes the minimum-zone line of the Y-sorted points. It builds upper and lower hull
        /// chains, then finds, for each edge of either chain, the farthest vertex of the opposite
        /// chain, and keeps the edge whose farthest distance is smallest. The result has that
        /// edge's slope, shifted halfway toward the farthest vertex. With fewer than two points no
        /// edge exists and both coefficients stay NaN.
        /// </summary>
        private void CalculateISO1101_2D()
        {
            // Upper chain by gift wrapping: from point i, it keeps the later point that turns most
            // counter-clockwise in the Y–Z plane. The next i jumps to that point, so the chain
            // always ends at the last point.
            m_listUpperEnv.Add(m_pPoint[0]);

            int nMax = 0;
            for (int i = 0; (i < (m_nXYZSize - 1)); i = nMax)
            {
                nMax = i + 1;
                for (int j = (nMax + 1); j < m_nXYZSize; j++)
                {
                    // X of the cross product is dy1·dz2 − dz1·dy2, which is ≥ 0 when j lies on or
                    // above the line from i through nMax. Example: i = (0,0), nMax = (1,0), j =
                    // (2,1) gives 1·1 − 0·2 = 1, so j replaces nMax. Collinear later points also
                    // replace it, so the farthest collinear point is kept.
                    CVector v1 = (m_pPoint[nMax] - m_pPoint[i]) ^ (m_pPoint[j] - m_pPoint[i]);
                    if (v1.X >= 0.0)
                    {
                        nMax = j;
                    }
                }
                m_listUpperEnv.Add(m_pPoint[nMax]);
            }

            // Lower chain: the same walk with the sign test reversed, so points on or below the
            // current line win.
            m_listLowerEnv.Add(m_pPoint[0]);

            nMax = 0;
            for (int i = 0; (i < (m_nXYZSize - 1)); i = nMax)
            {
                nMax = i + 1;
                for (var j = (nMax + 1); j < m_nXYZSize; j++)
                {
                    CVector v1 = (m_pPoint[nMax] - m_pPoint[i]) ^ (m_pPoint[j] - m_pPoint[i]);
                    if (v1.X <= 0.0)
                    {
                        nMax = j;
                    }
                }
                m_listLowerEnv.Add(m_pPoint[nMax]);
            }

            // dMaxDistance is shared by both edge loops, so the result comes from whichever edge
            // of either chain has the smallest farthest distance. The strict comparison keeps the
            // earlier edge on ties.
            double dMaxDistance = double.MaxValue;
            double zInit = double.NaN;
            double slopeInit = double.NaN;

            for (var i = 0; i < m_listUpperEnv.Count - 1; i++)
            {
                CVector vEdgeUp = m_listUpperEnv[i + 1] - m_listUpperEnv[i];
                double dMaxPointDistance = 0.0;
                CVector vToMaxPoint = null;
                for (var j = 0; j < m_listLowerEnv.Count; j++)
                {
                    if ((m_listUpperEnv[i + 1] != m_listLowerEnv[j]) &&
                        (m_listUpperEnv[i] != m_listLowerEnv[j]))
                    {
                        // The sine of the angle to the edge times the vector's length is the
                        // perpendicular distance of the lower vertex from the edge's line.
                        double dDistanceLower = Math.Sin(vEdgeUp.Angle(m_listLowerEnv[j] - m_listUpperEnv[i]));
                        dDistanceLower *= (m_listLowerEnv[j] - m_listUpperEnv[i]).Abs();
                        if (dDistanceLower > dMaxPointDistance)
                        {
                            dMaxPointDistance = dDistanceLower;
                            vToMaxPoint = m_listLowerEnv[j] - m_listUpperEnv[i];
                        }
                    }
                }
                if (dMaxPointDistance < dMaxDistance)
                {
                    dMaxDistance = dMaxPointDistance;
                    // zInit first puts the line through the edge's start, then moves it by half
                    // the vertical gap to the farthest vertex. Example: edge (0,0)–(2,0) gives
                    // slope 0 and zInit 0. A farthest lower vertex at (1,−1) gives vToMaxPoint
                    // (1,−1) and a gap of 0·1 − (−1) = 1, so zInit becomes −0.5, the midline.
                    slopeInit = vEdgeUp.Z / vEdgeUp.Y;
                    zInit = m_listUpperEnv[i].Z - (slopeInit * m_listUpperEnv[i].Y);
                    // vToMaxPoint stays null when no opposite vertex lies off the edge, for
                    // example with exactly two points; the line then runs through the edge itself.
                    if (!Equals(vToMaxPoint, null))
                    {
                        zInit -= ((((slopeInit * vToMaxPoint.Y) - vToMaxPoint.Z) / 2.0));
                    }
                }
            }

            // The same test with the roles swapped: lower edges against upper vertices. Here the
            // gap is negative, so the shift moves the line up.
            for (var i = 0; i < m_listLowerEnv.Count - 1; i++)
            {
                CVector vEdgeDown = m_listLowerEnv[i + 1] - m_listLowerEnv[i];
                double dMaxPointDistance = 0.0;
                CVector vToMaxPoint = null;
                for (var j = 0; j < m_listUpperEnv.Count; j++)
                {
                    if ((m_listLowerEnv[i + 1] != m_listUpperEnv[j]) &&
                        (m_listLowerEnv[i] != m_listUpperEnv[j]))
                    {
                        double dDistanceUpper = Math.Sin(vEdgeDown.Angle(m_listUpperEnv[j] - m_listLowerEnv[i]));
                        dDistanceUpper *= (m_listUpperEnv[j] - m_listLowerEnv[i]).Abs();
                        if (dDistanceUpper > dMaxPointDistance)
                        {
                            dMaxPointDistance = dDistanceUpper;
                            vToMaxPoint = m_listUpperEnv[j] - m_listLowerEnv[i];
                        }
                    }
                }
                if (dMaxPointDistance < dMaxDistance)
                {
                    dMaxDistance = dMaxPointDistance;
                    slopeInit = vEdgeDown.Z / vEdgeDown.Y;
                    zInit = m_listLowerEnv[i].Z - (slopeInit * m_listLowerEnv[i].Y);
                    if (!Equals(vToMaxPoint, null))
                    {
                        zInit -= ((((slopeInit * vToMaxPoint.Y) - vToMaxPoint.Z) / 2.0));
                    }
                }
            }

            // Result line z = zInit + slopeInit·y, with no X term.
            m_dISO1101Coeff[0] = zInit;
            m_dISO1101Coeff[1] = slopeInit;
            m_dISO1101Coeff[2] = 0.0;

            m_dISO1101_PhiX = Math.Atan(slopeInit);
            m_dISO1101_PhiY = 0.0;
        }

        /// <summary>
        /// Resets the result and fills m_pD with perpendicular deviations from the reference line,
        /// using the unit normal (0, −B, 1)·cosα. Example: B = 1 gives cosα = 1/√2 ≈ 0.707, so a
        /// point 1 unit above the line lies 0.707 from it.
        /// </summary>
        private void Initialize_2D()
        {
            m_dISO1101Coeff[0] = 0.0;
            m_dISO1101Coeff[1] = 0.0;
            m_dISO1101Coeff[2] = 0.0;

            m_dISO1101_PhiX = 0.0;
            m_dISO1101_PhiY = 0.0;

            m_pD = new double[m_nXYZSize];
            double dFull = m_dFGB * m_dFGB;
            m_dFGcosAlpha = Math.Sqrt(1.0 / (1.0 + dFull));

            m_vFGnE.X = 0.0;
            m_vFGnE.Y = -m_dFGcosAlpha * m_dFGB;
            m_vFGnE.Z = m_dFGcosAlpha;

            for (int i = 0; i < m_nXYZSize; i++)
            {
                m_pD[i] = m_dFGcosAlpha * (m_pPoint[i].Z - FGZ_2D(i));
            }
        }

        /// <summary>
        /// Height of the reference line at the point's Y.
        /// </summary>
        private double FGZ_2D(int nPoint)
        {
            return (m_dFGA + (m_dFGB * m_pPoint[nPoint].Y));
        }

        /// <summary>
        /// 3D fit against the reference plane z = dFGA + dFGB·y − dFGC·x. If the fit's Chi2 is NaN,
        /// nothing is computed and all results stay 0.
        /// </summary>
        public CISO1101(double[] pX, double[] pY, double[] pZ, int nSize, double dFGA, double dFGB, double dFGC)
        {
            m_nXYZSize = nSize;
            m_dFGA = dFGA;
            m_dFGB = dFGB;
            m_dFGC = dFGC;

            // The collinearity test uses pX and pY only; Z does not affect which path is taken.
            Fitab straightness = new Fitab(pX, pY);
            if (!double.IsNaN(straightness.Chi2))
            {
                // A Chi2 above _plain_tol means the XY projections are not treated as one line, so
                // a full plane is fitted. Otherwise the points are handled as lying along one XY
                // line, and a 2D fit along that line is used.
                if (straightness.Chi2 > _plain_tol)
                {
                    m_pPoint = new CVector[nSize];
                    for (int i = 0; i < m_nXYZSize; i++)
                    {
                        m_pPoint[i] = new CVector(pX[i], pY[i], pZ[i]);
                    }
                    Initialize_3D();
                    CalculateISO1101_3D();
                }
                else
                {
                    CVector firstPoint = new CVector(pX[0], pY[0], 0.0);
                    // straightness.B is used as the slope of that line. Its arctangent is the
                    // angle by which the offsets are rolled so the line runs along the new X axis.
                    double rollAngle = Math.Atan2(straightness.B, 1.0);

                    double[] coordsRolledX = new double[m_nXYZSize];
                    double[] coordsRolledY = new double[m_nXYZSize];

                    for (var i = 0; i < m_nXYZSize; i++)
                    {
                        // Only the XY offsets from the first point matter here; the rolled X
                        // becomes each point's position along the line.
                        CVector v = new CVector(pX[i] - pX[0], pY[i] - pY[0], pZ[i]);
                        v.Roll(-rollAngle);
                        coordsRolledX[i] = v.X;
                        coordsRolledY[i] = v.Y;
                    }

                    // Nested 2D fit with the rolled X as abscissa, the original Z as ordinate and
                    // a flat reference line.
                    CISO1101 isoLine = new CISO1101(coordsRolledX, pZ, m_nXYZSize, 0.0, 0.0);

                    // Maps z = a' + b'·u back to this class's form, with u = cos·(x − x0) + sin·(y
                    // − y0). This gives a = a' − b'·(cos·x0 + sin·y0), b = sin·b' and c = −cos·b',
                    // matching the −c·x term.
                    m_dISO1101Coeff[0] = isoLine.Get_Coeff_a() - (isoLine.Get_Coeff_b() * (Math.Cos(rollAngle) * pX[0] + Math.Sin(rollAngle) * pY[0]));
                    m_dISO1101Coeff[1] = Math.Sin(rollAngle) * isoLine.Get_Coeff_b();
                    m_dISO1101Coeff[2] = -Math.Cos(rollAngle) * isoLine.Get_Coeff_b();

                    m_dISO1101_PhiX = Math.Atan(m_dISO1101Coeff[1]);
                    m_dISO1101_PhiY = Math.Atan(m_dISO1101Coeff[2]);
                }
            }
        }

        /// <summary>
        /// Chooses the result plane: the reference plane itself when all deviations vanish, or else
        /// the best of an upper-envelope triangle against the farthest lower vertex, a lower
        /// triangle against the farthest upper vertex, and an upper/lower edge pair. Each candidate
        /// comes as a normal vector and an offset, and a later candidate replaces an earlier one
        /// only if its spanning distance is strictly smaller. The winner is converted to
        /// coefficients at the end. Initialize_3D must have run first.
        /// </summary>
        private void CalculateISO1101_3D()
        {
            // Out-of-range sizes keep the zeroed result from Initialize_3D.
            if ((m_nXYZSize > MAX_NBRSTEPS) || (m_nXYZSize <= 0))
            {
                return;
            }

            int nFuToUse = _undf;
            CVector vFitCenter = null;
            double dDtrap = double.MaxValue;
            double dDmax = double.MaxValue;

            // When the spread is at or below _plain_tol, the reference normal and the offset A·n.Z
            // are used. After the conversion below this yields exactly a = A, b = B, c = C.
            if (m_dHFGMax <= _plain_tol)
            {
                vFitCenter = m_vFGnE;
                vFitCenter /= vFitCenter.Abs();
                dDtrap = (m_dFGA * vFitCenter.Z);
                dDmax = 0.0;
                nFuToUse = 0;
            }
            else
            {
                // Both envelopes must exist before either search, since each triangle search
                // measures against the other envelope's _cx_done vertices.
                BuildEnvelope(_dr_up);
                BuildEnvelope(_dr_down);

                bool isInit = false;

                //up
                {
                    CTriangle tMiniUpperCX = null;
                    // The starting bound is ten times the spread. A triangle is accepted only if
                    // its farthest opposite vertex is closer than the current bound, and each
                    // acceptance tightens the bound.
                    double dDMaxUpperInit = m_dHFGMax * 10.0;
                    int nPMaxUpperCX = GetTriangleWithShortestDistanceToAnyPointInEnvelope(ref dDMaxUpperInit, ref tMiniUpperCX, _dr_up);
                    bool isUpper = (nPMaxUpperCX != _undf);
                    if (isUpper)
                    {
                        CVector vector = null;
                        // The returned value is used as the plane's offset and the ref vector as
                        // its normal in the conversion below.
                        double dB = (tMiniUpperCX.GetMiddlePlain(m_pPoint[nPMaxUpperCX], ref vector));
                        dDtrap = dB;
                        vFitCenter = vector;
                        dDmax = dDMaxUpperInit;
                        nFuToUse = 1;
                        isInit = true;
                    }
                }

                //low
                {
                    CTriangle tMiniLowerCX = null;
                    double dDMaxLowerInit = m_dHFGMax * 10.0;
                    int nPMaxLowerCX = GetTriangleWithShortestDistanceToAnyPointInEnvelope(ref dDMaxLowerInit, ref tMiniLowerCX, _dr_down);
                    bool isLower = (nPMaxLowerCX != _undf);
                    if (isLower)
                    {
                        CVector oppositeVector = null;
                        double dB = (tMiniLowerCX.GetMiddlePlain(m_pPoint[nPMaxLowerCX], ref oppositeVector));
                        if (!isInit)
                        {
                            dDtrap = dB;
                            vFitCenter = oppositeVector;
                            dDmax = dDMaxLowerInit;
                            nFuToUse = 2;
                            isInit = true;
                        }
                        else
                        {
                            // The lower candidate replaces the upper one only when its spanning
                            // distance is strictly smaller.
                            if (dDMaxLowerInit < dDmax)
                            {
                                dDtrap = dB;
                                vFitCenter = oppositeVector;
                                dDmax = dDMaxLowerInit;
                                nFuToUse = 2;
                            }
                        }
                    }
                }

                //lines
                {
                    // The edge maps are derived from the triangle maps, so they need the envelopes
                    // built above.
                    BuildLineMap(_dr_up);
                    BuildLineMap(_dr_down);
                    double dFinalMax = m_dHFGMax * 10.0;
                    CLine lupper = null;
                    CLine llower = null;
                    bool isMini = GetLinesWithShortestDistance(ref dFinalMax, ref lupper, ref llower);
                    if (isMini)
                    {
                        CVector vFitCenter0 = null;
                        double dT = (lupper.GetMiddlePlain(llower, ref vFitCenter0));
                        // The edge candidate is taken outright when no triangle candidate exists;
                        // otherwise only when strictly closer.
                        if (!isInit)
                        {
                            dDtrap = dT;
                            vFitCenter = vFitCenter0;
                            dDmax = dFinalMax;
                            nFuToUse = 3;
                        }
                        else
                        {
                            if (dFinalMax < dDmax)
                            {
                                dDtrap = dT;
                                vFitCenter = vFitCenter0;
                                dDmax = dFinalMax;
                                nFuToUse = 3;
                            }
                        }
                    }
                }
            }

            // nFuToUse records the winner: 0 the reference plane, 1 an upper triangle, 2 a lower
            // triangle, 3 an edge pair; _undf means no candidate beat its bound.
            if (nFuToUse >= 0)
            {
                // The normal n and offset d describe n·p = d; solving for z gives a = d/n.Z, b =
                // −n.Y/n.Z and c = n.X/n.Z. A normal with zero Z is a vertical plane that has no
                // such form, and it is flagged with double.MaxValue.
                if (vFitCenter.Z != 0.0)
                {
                    m_dISO1101Coeff[0] = (dDtrap / vFitCenter.Z);
                    m_dISO1101Coeff[1] = (-vFitCenter.Y) / (vFitCenter.Z);
                    m_dISO1101Coeff[2] = (vFitCenter.X / vFitCenter.Z);
                }
                else
                {
                    m_dISO1101Coeff[0] = double.MaxValue;
                    m_dISO1101Coeff[1] = double.MaxValue;
                    m_dISO1101Coeff[2] = double.MaxValue;
                }

                m_dISO1101_PhiX = Math.Atan(m_dISO1101Coeff[1]);
                m_dISO1101_PhiY = Math.Atan(m_dISO1101Coeff[2]);
            }
            else
            {
                m_dISO1101Coeff[0] = 0.0;
                m_dISO1101Coeff[1] = 0.0;
                m_dISO1101Coeff[2] = 0.0;
                m_dISO1101_PhiX = 0.0;
                m_dISO1101_PhiY = 0.0;
            }
        }

        /// <summary>
        /// Allocates the per-point state, builds the unit reference normal, fills m_pD with signed
        /// perpendicular deviations and marks every point _undf for both envelopes. m_dHFGMax is
        /// the spread between the largest positive and the most negative deviation. Both extremes
        /// start at 0, so 0 is always inside the range. Example: deviations {0.2, −0.1, 0.05} give
        /// 0.2 − (−0.1) = 0.3.
        /// </summary>
        private void Initialize_3D()
        {
            m_dISO1101Coeff[0] = 0.0;
            m_dISO1101Coeff[1] = 0.0;
            m_dISO1101Coeff[2] = 0.0;
            m_dISO1101_PhiX = 0.0;
            m_dISO1101_PhiY = 0.0;

            m_pD = new double[m_nXYZSize];
            m_pUp = new int[m_nXYZSize];
            m_pDown = new int[m_nXYZSize];
            m_pPhiUpperEnv = new double[m_nXYZSize];
            m_pPhiLowerEnv = new double[m_nXYZSize];
            m_pStartUpperEnv = new int[m_nXYZSize];
            m_pEndUpperEnv = new int[m_nXYZSize];
            m_pStartLowerEnv = new int[m_nXYZSize];
            m_pEndLowerEnv = new int[m_nXYZSize];

            double dC_full = m_dFGB * m_dFGB + m_dFGC * m_dFGC;
            // cosα = 1/sqrt(1 + B² + C²) makes (C, −B, 1)·cosα a unit vector.
            m_dFGcosAlpha = Math.Sqrt(1.0 / (1.0 + dC_full));

            m_vFGnE.X = m_dFGcosAlpha * m_dFGC;
            m_vFGnE.Y = -m_dFGcosAlpha * m_dFGB;
            m_vFGnE.Z = m_dFGcosAlpha;

            for (var i = 0; i < m_nXYZSize; i++)
            {
                m_pD[i] = m_dFGcosAlpha * (m_pPoint[i].Z - FGZ_3D(i));
                m_pUp[i] = _undf;
                m_pDown[i] = _undf;
                // The azimuth arrays also start at −1, the same value PositionHPhiI gives the
                // pivot.
                m_pPhiUpperEnv[i] = _undf;
                m_pPhiLowerEnv[i] = _undf;
                m_pStartUpperEnv[i] = _undf;
                m_pStartLowerEnv[i] = _undf;
                m_pEndUpperEnv[i] = _undf;
                m_pEndLowerEnv[i] = _undf;
            }

            double dDistMax = 0.0;
            double dDistMin = 0.0;

            for (var i = 0; i < m_nXYZSize; i++)
            {
                double d = m_pD[i];
                if (d > dDistMax)
                {
                    dDistMax = d;
                }
                else if (d < dDistMin)
                {
                    dDistMin = d;
                }
            }

            m_dHFGMax = (dDistMax - dDistMin);
            m_dTolerance = _d_tol;
        }

        /// <summary>
        /// Height of the reference plane at the point. X enters with a minus sign, which matches
        /// the +C X component of m_vFGnE.
        /// </summary>
        private double FGZ_3D(int nPoint)
        {
            return (m_dFGA + (m_dFGB * m_pPoint[nPoint].Y) - (m_dFGC * m_pPoint[nPoint].X));
        }

        /// <summary>
        /// Clamps to [−1, 1] before Acos, because rounded dot products of unit vectors can fall
        /// slightly outside that range and would give NaN. Example: 1.0000000002 becomes 1 and
        /// returns 0.
        /// </summary>
        private double SaveACOS(double x)
        {
            if (x > 1.0)
            {
                x = 1.0;
            }
            if (x < -1.0)
            {
                x = -1.0;
            }
            return Math.Acos(x);
        }

        /// <summary>
        /// Returns the index with the largest deviation for nDir = 1, or the smallest for nDir =
        /// −1; the strict test keeps the first index on ties. Example: deviations {0.2, 0.5, 0.5}
        /// give 1 for nDir = 1 and 0 for nDir = −1.
        /// </summary>
        private int FindMaxMinZPoint(int nDir)
        {
            int nMaxIndex = 0;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if ((m_pD[nMaxIndex] - m_pD[i]) * nDir < 0.0)
                {
                    nMaxIndex = i;
                }
            }
            return nMaxIndex;
        }

        /// <summary>
        /// Marks every still-undecided point closer than dTol to point nF as _cx_none, so
        /// near-duplicates of a hull vertex never become vertices. Points already open or done keep
        /// their state.
        /// </summary>
        private void FilterPointsNearF(int nF, int nDir, double dTol)
        {
            int[] id = nDir > 0 ? m_pUp : m_pDown;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if (i != nF && id[i] == _undf)
                {
                    if (m_pPoint[i].Distance(m_pPoint[nF]) < dTol)
                    {
                        id[i] = _cx_none;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first hull edge from the extreme point nH. It picks the point whose direction
        /// from nH has the largest cosine with the reference normal (upper) or the smallest
        /// (lower), so the chosen edge departs least steeply. Directions within _inlcination_tol of
        /// the current best count as equal, and the farther point wins. Returns _undf if every
        /// other point is excluded or coincides with nH.
        /// </summary>
        private int GetLineTheLessInclined(int nH, int nDir)
        {
            int nBarelyInclined = _undf;
            // Starting at −nDir, the far end of the cosine range, guarantees that the first valid
            // point is accepted.
            double dCos = (-1.0) * nDir;
            int[] id = nDir > 0 ? m_pUp : m_pDown;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if ((id[i] != _cx_none) && (i != nH))
                {
                    CVector v = (m_pPoint[i] - m_pPoint[nH]);
                    if (v.Abs() > _plain_tol)
                    {
                        double dTestCos = (v * m_vFGnE) / v.Abs();
                        if (((nDir * (dCos - dTestCos)) < 0.0) || (Math.Abs(dCos - dTestCos) < _inlcination_tol))
                        {
                            if ((Math.Abs(nDir * (dCos - dTestCos)) < _inlcination_tol) && (nBarelyInclined >= 0))
                            {
                                if ((m_pPoint[i] - m_pPoint[nH]).Abs() > (m_pPoint[nBarelyInclined] - m_pPoint[nH]).Abs())
                                {
                                    dCos = dTestCos;
                                    nBarelyInclined = i;
                                }
                            }
                            else
                            {
                                dCos = dTestCos;
                                nBarelyInclined = i;
                            }
                        }
                    }
                }
            }
            return nBarelyInclined;
        }

        /// <summary>
        /// Records nS as the point nH's revolve starts from, and also as its end if none is set, so
        /// the revolve can close on it. If nS was undecided, it becomes an open hull vertex whose
        /// revolve starts and ends at nH.
        /// </summary>
        private void SetStartPoint(int nH, int nS, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            aStart[nH] = nS;
            if (aEnd[nH] == _undf)
            {
                aEnd[nH] = nS;
            }
            if (aUp[nS] == _undf)
            {
                aUp[nS] = _cx_open;
                aStart[nS] = nH;
                aEnd[nS] = nH;
            }
        }

        /// <summary>
        /// Advances nH's revolve to the new point nF; nS, the previous start, becomes nH's end if
        /// none was set. A newly reached nF is opened with start nS and end nH, the other two
        /// corners of the triangle just added, so its own revolve begins from that triangle.
        /// </summary>
        private void SetNewStartPoint(int nH, int nS, int nF, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            aStart[nH] = nF;
            if (aEnd[nH] == _undf)
            {
                aEnd[nH] = nS;
            }
            if (aUp[nF] == _undf)
            {
                aUp[nF] = _cx_open;
                aStart[nF] = nS;
                aEnd[nF] = nH;
            }
        }

        /// <summary>
        /// Returns the unit normal of the triangle formed by nH, its end and its start, via the
        /// cross product. When start and end coincide, as they do right after SetStartPoint, it
        /// returns the reference normal.
        /// </summary>
        private CVector GetNormalVectorToHSE(int nH, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            int nStart = aStart[nH];
            int nEnd = aEnd[nH];
            if (nStart == nEnd)
            {
                return m_vFGnE;
            }
            else
            {
                CVector v = (m_pPoint[nEnd] - m_pPoint[nH]) ^ (m_pPoint[nStart] - m_pPoint[nH]);
                v /= v.Abs();
                return v;
            }
        }

        /// <summary>
        /// Fills the direction's azimuth array with each point's angle around nH, measured from nS,
        /// and gives the pivot −1; PointIOkForIF reads these values as a window of allowed angles.
        /// </summary>
        private void SetPositionAngleOfAllPoints(int nH, int nS, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            double[] aPhiEnv = nDir > 0 ? m_pPhiUpperEnv : m_pPhiLowerEnv;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if (i != nH)
                {
                    aPhiEnv[i] = PositionHPhiI(i, nH, nS);
                }
                else
                {
                    aPhiEnv[i] = -1.0;
                }
            }
        }

        /// <summary>
        /// Azimuth of point i around nH in the reference plane. o becomes the unit in-plane
        /// direction toward nS, and p = n × o lies a quarter turn ahead of it. The projected
        /// direction v gives acos(o·v), which is mirrored to 2π minus that angle on the −p side.
        /// Example: a point along o gives 0, along p gives π/2, and along −p gives 3π/2. A point
        /// equal to nH gives −1.
        /// </summary>
        private double PositionHPhiI(int i, int nH, int nS)
        {
            CVector o = (m_pPoint[nS] - m_pPoint[nH]);
            CVector p = (m_vFGnE ^ o);
            p /= p.Abs();
            o = (p ^ m_vFGnE);
            double dPhi = -1.0;
            if (m_pPoint[i] != m_pPoint[nH])
            {
                CVector v = m_pPoint[i] - m_pPoint[nH];
                v = v - (m_vFGnE * (v * m_vFGnE));
                v /= v.Abs();
                dPhi = SaveACOS(o * v);
                if ((p * v) < 0.0)
                {
                    dPhi = (2.0 * Math.PI) - dPhi;
                }
                if (dPhi < 0.0)
                {
                    dPhi += 2.0 * Math.PI;
                }
            }
            return dPhi;
        }


        /// <summary>
        /// Decides whether point i may close the next triangle around nH. It must not be nH or the
        /// current start, must not be excluded, and its azimuth must lie after the start's and no
        /// further than the end's, capped at half a turn. Example: start and end both at 0 give the
        /// window (0, π]. A start of 1.0 with an end of 0.5 wraps the end to 0.5 + 2π, which the
        /// cap cuts to 1.0 + π. An undefined end allows a full turn before the cap.
        /// </summary>
        private bool PointIOkForIF(int i, int nH, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            double[] aPhiEnv = nDir > 0 ? m_pPhiUpperEnv : m_pPhiLowerEnv;

            int nStart = aStart[nH];
            int nEnd = aEnd[nH];

            double fDeltaPhiMin = aPhiEnv[nStart];
            double fDeltaPhiMax;
            if (nEnd != _undf)
            {
                fDeltaPhiMax = aPhiEnv[nEnd];
            }
            else
            {
                fDeltaPhiMax = fDeltaPhiMin + 360.0 * Math.PI / 180.0;
            }
            if (fDeltaPhiMax <= fDeltaPhiMin)
            {
                fDeltaPhiMax += 360.0 * Math.PI / 180.0;
            }
            if (fDeltaPhiMax > (fDeltaPhiMin + 180.0 * Math.PI / 180.0))
            {
                fDeltaPhiMax = fDeltaPhiMin + 180.0 * Math.PI / 180.0;
            }

            // Angles below the start move up a full turn, so the window check also works across
            // the 0/2π seam.
            double fPhiTemp = aPhiEnv[i];
            if (fPhiTemp < fDeltaPhiMin)
            {
                fPhiTemp += (360.0 * Math.PI / 180.0);
            }

            int nUp = aUp[i];
            bool bNotValid = false;
            bNotValid |= ((i == nH) || (i == nStart));
            bNotValid |= (nUp == _cx_none);
            bNotValid |= (!(fPhiTemp > fDeltaPhiMin) || (fPhiTemp > fDeltaPhiMax));

            return (!bNotValid);
        }

        /// <summary>
        /// Component of P − A perpendicular to line AB, found by subtracting the projection onto
        /// AB's unit direction. Example: A at the origin, B = (2,0,0), P = (1,1,0) gives (0,1,0).
        /// </summary>
        private CVector VectorLineABToPointP(CVector vP, CVector vA, CVector vB)
        {
            CVector v = vP - vA;
            CVector v0 = vB - vA;
            v0 /= v0.Abs();
            return v - v0 * (v0 * v);
        }

        /// <summary>
        /// Gift-wrapping step around the edge from nH to its start. Among points allowed by
        /// PointIOkForIF, it takes the one whose perpendicular direction from that edge is most
        /// aligned with the reference normal (upper) or least aligned (lower), so the new triangle
        /// is the outermost face on that side. Points on the edge's line are skipped; returns _undf
        /// when no point qualifies.
        /// </summary>
        private int FindThirdPointInTriangle(int nH, int nDir)
        {
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            CVector vH = m_pPoint[nH];
            int nStart = aStart[nH];
            CVector vStart = m_pPoint[nStart];

            double dCos = (-1.0) * nDir;
            int nThird = _undf;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if (PointIOkForIF(i, nH, nDir))
                {
                    CVector v = VectorLineABToPointP(m_pPoint[i], vH, vStart);
                    if (v.Abs() > _plain_tol)
                    {
                        v /= v.Abs();
                        double dTestCos = m_vFGnE * v;
                        if ((nDir * (dCos - dTestCos)) < 0.0)
                        {
                            dCos = dTestCos;
                            nThird = i;
                        }
                    }
                }
            }
            return nThird;
        }

        /// <summary>
        /// Excludes every still-undecided point that tHSF.PointInPlain accepts within dATolerance,
        /// so points on a new triangle's face do not become hull vertices. Points already open,
        /// done or excluded are not tested.
        /// </summary>
        private void FilterPinHSF(CTriangle tHSF, int nDir, double dATolerance)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;
            double[] aPhiEnv = nDir > 0 ? m_pPhiUpperEnv : m_pPhiLowerEnv;

            for (var i = 0; i < m_nXYZSize; i++)
            {
                bool isInPlain = false;
                if (aUp[i] == _undf)
                {
                    isInPlain = tHSF.PointInPlain(m_pPoint[i], dATolerance);
                    if (isInPlain)
                    {
                        aUp[i] = _cx_none;
                    }
                }
            }
        }

        /// <summary>
        /// Flips the triangle, then files it under its first index unless an equal triangle (by ==)
        /// is already listed there. This stores a face found from two pivots only once.
        /// </summary>
        private void AddTriangleToMap(CTriangle tABC, int nDir)
        {
            var mmap = nDir > 0 ? m_mmapIntTriangleUpperEnv : m_mmapIntTriangleLowerEnv;
            tABC.Flip();

            bool isExist = false;

            List<CTriangle> listT = (List<CTriangle>)mmap[tABC.m_anIndex[0]];
            for (int i = 0, nC = listT.Count; i < nC; i++)
            {
                CTriangle t = listT[i];
                if (t == tABC)
                {
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                mmap.Add(tABC.m_anIndex[0], tABC);
            }
        }

        /// <summary>
        /// Reports whether point nF lies, within dATolerance, in the plane of any stored triangle
        /// of the chosen envelope that does not have nF as a vertex. A hit ends the scan of the
        /// current list only, but the result stays true once set.
        /// </summary>
        private bool PointIsInExistingTriangle(int nF, int nDir, double dATolerance)
        {
            var mmap = nDir > 0 ? m_mmapIntTriangleUpperEnv : m_mmapIntTriangleLowerEnv;

            bool isExist = false;

            var keyUp = mmap.Keys;
            foreach (int nKey in keyUp)
            {
                List<CTriangle> listT = (List<CTriangle>)mmap[nKey];
                for (int i = 0, nC = listT.Count; i < nC; i++)
                {
                    if ((listT[i].m_anIndex[0] == nF))
                    {
                        continue;
                    }

                    if ((listT[i].m_anIndex[1] == nF))
                    {
                        continue;
                    }

                    if ((listT[i].m_anIndex[2] == nF))
                    {
                        continue;
                    }

                    if (listT[i].PointInPlain(m_pPoint[nF], dATolerance))
                    {
                        isExist = true;
                        break;
                    }
                }
            }

            return isExist;
        }

        /// <summary>
        /// Flips the line and files it under its first index. If an equal line (by ==) is already
        /// there, only that line's missing neighbour indices are filled from the new one, so copies
        /// of an edge from different triangles can complete each other's sides.
        /// </summary>
        private void AddLineToMap(CLine lAB, int nDir)
        {
            var mmap = nDir > 0 ? m_mmapIntLineUpperEnv : m_mmapIntLineLowerEnv;

            lAB.Flip();

            bool isExist = false;

            List<CLine> listL = (List<CLine>)mmap[lAB.m_anIndex[0]];
            for (int i = 0, nC = listL.Count; i < nC; i++)
            {
                CLine l = listL[i];
                if (l == lAB)
                {
                    if ((l.m_anIndexL == _undf) && (lAB.m_anIndexL != _undf))
                    {
                        l.m_anIndexL = lAB.m_anIndexL;
                    }
                    if ((l.m_anIndexR == _undf) && (lAB.m_anIndexR != _undf))
                    {
                        l.m_anIndexR = lAB.m_anIndexR;
                    }
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                mmap.Add(lAB.m_anIndex[0], lAB);
            }
        }

        /// <summary>
        /// Builds the upper (nDir = 1) or lower (nDir = −1) hull as triangles by gift wrapping. It
        /// starts at the extreme-deviation point and its least inclined edge, then revolves around
        /// an open vertex nH, adding triangles until no third point qualifies, a face is steeper
        /// than _PhiNEmx, or the revolve reaches nH's end; each of these marks nH done. New
        /// triangle corners become open vertices, and the next open vertex is searched cyclically
        /// after nH. Returns once no open vertex is left.
        /// </summary>
        private void BuildEnvelope(int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            int[] aStart = nDir > 0 ? m_pStartUpperEnv : m_pStartLowerEnv;
            int[] aEnd = nDir > 0 ? m_pEndUpperEnv : m_pEndLowerEnv;

            int nH_iBegin = FindMaxMinZPoint(nDir);
            aUp[nH_iBegin] = _cx_open;
            FilterPointsNearF(nH_iBegin, nDir, m_dTolerance);
            int nFixedOnTriangle = GetLineTheLessInclined(nH_iBegin, nDir);
            SetStartPoint(nH_iBegin, nFixedOnTriangle, nDir);

            int nH = nH_iBegin;
            int nF = nFixedOnTriangle;
            bool bAbleToBreak = false;
            while (!bAbleToBreak)
            {
                CVector v = GetNormalVectorToHSE(nH, nDir);
                double dCos = v * m_vFGnE;
                // Azimuths are computed once per pivot, relative to nF. As the start advances
                // within the revolve, the window in PointIOkForIF moves forward over these fixed
                // angles.
                SetPositionAngleOfAllPoints(nH, nF, nDir);

                while (true)  // loop for revolving
                {
                    int nI = FindThirdPointInTriangle(nH, nDir);
                    if (nI == _undf)
                    {
                        aUp[nH] = _cx_done;
                        break;
                    }

                    CTriangle tmp = new CTriangle(nH, aStart[nH], nI, m_pPoint);
                    // Angle between the new face's normal and the reference normal; a face tilted
                    // beyond 85° ends the revolve and is not stored.
                    double phiNormMerge = Math.Acos(tmp.GetNormalVector() * m_vFGnE);
                    if (phiNormMerge > _PhiNEmx)
                    {
                        aUp[nH] = _cx_done;
                        break;
                    }

                    // SetNewStartPoint must run before FilterPinHSF. The new corner nI lies in
                    // tmp's plane, so while still _undf the filter would mark it _cx_none instead
                    // of leaving it open.
                    SetNewStartPoint(nH, nF, nI, nDir);
                    FilterPointsNearF(nI, nDir, m_dTolerance);
                    FilterPinHSF(tmp, nDir, _A_tol);
                    AddTriangleToMap(tmp, nDir);
                    nF = nI;

                    // Reaching the end point recorded for nH means the fan of triangles around it
                    // is closed.
                    if (nI == aEnd[nH])
                    {
                        aUp[nH] = _cx_done;
                        break;
                    }
                }

                // Cyclic scan from nH + 1 for the next open vertex; arriving back at nH means none
                // is left.
                int j = nH;
                while (true)
                {
                    j++;
                    if (j >= m_nXYZSize)
                    {
                        j = 0;
                    }

                    if (j == nH)
                    {
                        break;
                    }

                    if (aUp[j] == _cx_open)
                    {
                        break;
                    }
                }

                if (j == nH)
                {
                    return;
                }
                else
                {
                    nH = j;
                    nF = aStart[nH];
                }
            }
        }

        /// <summary>
        /// Finds the _cx_done vertex of the given envelope farthest from tABC's plane. The scan
        /// stops as soon as that distance reaches dDMaxGlobal, because the triangle can no longer
        /// win, and then returns _undf. Otherwise the bound is lowered and the vertex's index
        /// returned. Example: a bound of 0.5 and distances 0.1 and 0.3 return the 0.3 vertex and
        /// set the bound to 0.3; a later 0.6 would stop the scan.
        /// </summary>
        private int MaxDistanceFromPlainOfTriangle(ref double dDMaxGlobal, CTriangle tABC, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;

            int nIndex = _undf;
            double dDLocalMax = 0.0;
            for (var i = 0; i < m_nXYZSize; i++)
            {
                if (aUp[i] == _cx_done)
                {
                    double d = tABC.DistancePointFromPlain(m_pPoint[i]);
                    if (dDLocalMax < d)
                    {
                        nIndex = i;
                        dDLocalMax = d;
                    }
                }
                if (dDLocalMax >= dDMaxGlobal)
                {
                    break;
                }
            }

            if (dDLocalMax < dDMaxGlobal)
            {
                dDMaxGlobal = dDLocalMax;
                return nIndex;
            }
            else
            {
                return _undf;
            }
        }

        /// <summary>
        /// Checks every triangle of the nDir envelope against the other envelope's done vertices.
        /// Each accepted triangle lowers dDMaxCX, so the last one accepted has the smallest
        /// farthest-vertex distance. It is returned through tTCX with that vertex's index; if no
        /// triangle beats the starting bound, the result is _undf and tTCX is unchanged.
        /// </summary>
        private int GetTriangleWithShortestDistanceToAnyPointInEnvelope(ref double dDMaxCX, ref CTriangle tTCX, int nDir)
        {
            int[] aUp = nDir > 0 ? m_pUp : m_pDown;
            var mmap = nDir > 0 ? m_mmapIntTriangleUpperEnv : m_mmapIntTriangleLowerEnv;
            int nBest = _undf;

            var keyUp = mmap.Keys;
            foreach (int nKey in keyUp)
            {
                List<CTriangle> listT = (List<CTriangle>)mmap[nKey];
                for (int i = 0, nC = listT.Count; i < nC; i++)
                {
                    CTriangle tTemp = listT[i];
                    // _dr_opposite·nDir makes the distance check use the other envelope's state
                    // array.
                    int nP = MaxDistanceFromPlainOfTriangle(ref dDMaxCX, tTemp, _dr_opposite * nDir);
                    if (nP != _undf)
                    {
                        nBest = nP;
                        tTCX = tTemp;
                    }
                }
            }

            return nBest;
        }

        /// <summary>
        /// Splits each stored triangle into its three edges. Each edge carries the triangle's third
        /// vertex as one neighbour and _undf for the other, and all of them are merged into the
        /// nDir line map.
        /// </summary>
        private void BuildLineMap(int nDir)
        {
            var mmap = nDir > 0 ? m_mmapIntTriangleUpperEnv : m_mmapIntTriangleLowerEnv;

            var keyUp = mmap.Keys;
            foreach (int nKey in keyUp)
            {
                List<CTriangle> listT = (List<CTriangle>)mmap[nKey];
                for (int i = 0, nC = listT.Count; i < nC; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        CTriangle tTemp = listT[i];
                        CLine tLineTemp = new CLine(tTemp.m_anIndex[j], tTemp.m_anIndex[(j + 1) % 3], _undf, tTemp.m_anIndex[(j + 2) % 3], m_pPoint);
                        AddLineToMap(tLineTemp, nDir);
                    }
                }
            }
        }

        /// <summary>
        /// Distance between an upper edge and a lower edge, or _undf when either edge lacks a
        /// neighbour on one side or the side test fails. v1 and v2 are normals of the two faces
        /// meeting at lA's edge. The test requires the cross products v1 × VAB and VAB × v2 to
        /// point the same way, and the same test is applied to lB's faces.
        /// </summary>
        private double CheckLinePairAndCalculateDistance(CLine lA, CLine lB)
        {
            double dDistance = _undf;
            if ((lA.m_anIndexL != _undf)
                && (lA.m_anIndexR != _undf)
                && (lB.m_anIndexL != _undf)
                && (lB.m_anIndexR != _undf))
            {
                CVector VAB = lA.VectorTo(lB);
                CVector v1 = (m_pPoint[lA.m_anIndexR] - m_pPoint[(lA.m_anIndex[0])]) ^ (m_pPoint[(lA.m_anIndex[1])] - m_pPoint[(lA.m_anIndex[0])]);
                CVector v2 = (m_pPoint[(lA.m_anIndex[1])] - m_pPoint[(lA.m_anIndex[0])]) ^ (m_pPoint[(lA.m_anIndexL)] - m_pPoint[(lA.m_anIndex[0])]);

                bool isOk = ((v1 ^ VAB) * (VAB ^ v2)) > 0.0;
                if (isOk)
                {
                    CVector v1b = (m_pPoint[(lB.m_anIndexR)] - m_pPoint[(lB.m_anIndex[0])]) ^ (m_pPoint[(lB.m_anIndex[1])] - m_pPoint[(lB.m_anIndex[0])]);
                    CVector v2b = (m_pPoint[(lB.m_anIndex[1])] - m_pPoint[(lB.m_anIndex[0])]) ^ (m_pPoint[(lB.m_anIndexL)] - m_pPoint[(lB.m_anIndex[0])]);
                    isOk = ((v1b ^ VAB) * (VAB ^ v2b)) > 0.0;
                }

                if (isOk)
                {
                    dDistance = VAB.Abs();
                }
            }

            return dDistance;
        }

        /// <summary>
        /// Compares every upper edge that has both neighbours set with every lower edge that has
        /// both set, keeping the pair with the smallest valid distance below dDMax0 and lowering
        /// that bound as it goes. Returns true only if some pair beat the starting bound; lUpper
        /// and lLower then hold that pair. The work grows with the product of the two edge counts.
        /// </summary>
        private bool GetLinesWithShortestDistance(ref double dDMax0, ref CLine lUpper, ref CLine lLower)
        {
            bool isMini = false;

            //Upper:
            var keyUp = m_mmapIntLineUpperEnv.Keys;
            foreach (int nKey in keyUp)
            {
                List<CLine> listLA = (List<CLine>)m_mmapIntLineUpperEnv[nKey];
                for (int i = 0; i < listLA.Count; i++)
                {
                    CLine lA = listLA[i];
                    if ((lA.m_anIndexR == _undf) || (lA.m_anIndexL == _undf))
                    {
                        continue;
                    }

                    //Lower:
                    var keyLower = m_mmapIntLineLowerEnv.Keys;
                    foreach (int iLower in keyLower)
                    {
                        List<CLine> listLB = (List<CLine>)m_mmapIntLineLowerEnv[iLower];
                        for (var j = 0; j < listLB.Count; j++)
                        {
                            CLine lB = listLB[j];
                            // An edge present in both envelopes is not paired with itself.
                            if (lA == lB)
                            {
                                continue;
                            }
                            if ((lB.m_anIndexR == _undf) || (lB.m_anIndexL == _undf))
                            {
                                continue;
                            }

                            double dDistance = CheckLinePairAndCalculateDistance(lA, lB);
                            // _undf (−1) marks a rejected pair; a real distance is a vector length
                            // and is never −1.
                            if ((dDistance != _undf) && (dDistance < dDMax0))
                            {
                                dDMax0 = dDistance;
                                lUpper = lA;
                                lLower = lB;
                                isMini = true;
                            }
                        }   //for lower
                    }   //foreach keylower
                }   //for upper
            }   //foreach key Upper

            return isMini;
        }

        /// <summary>
        /// Same value as Get_Coeff_a: the fitted surface's height at x = y = 0.
        /// </summary>
        public double Get_z0()
        {
            return m_dISO1101Coeff[0];
        }
        public double Get_Coeff_a()
        {
            return m_dISO1101Coeff[0];
        }
        public double Get_Coeff_b()
        {
            return m_dISO1101Coeff[1];
        }
        public double Get_Coeff_c()
        {
            return m_dISO1101Coeff[2];
        }
        /// <summary>
        /// Arctangent of coefficient b, in radians.
        /// </summary>
        public double GetISO1101PhiX()
        {
            return m_dISO1101_PhiX;
        }
        /// <summary>
        /// Arctangent of coefficient c, in radians; 0 for a 2D fit.
        /// </summary>
        public double GetISO1101PhiY()
        {
            return m_dISO1101_PhiY;
        }
    }
}
