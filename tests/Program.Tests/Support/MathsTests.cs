/*
 * Checks numeric routines in Calsaria.Support.Maths on small data sets with answers that can be
 * worked out by hand. It covers straight-line fits, cubic spline interpolation, IIR biquad
 * filters, Q31 fixed-point values, plane and line fits (least squares, end point and ISO 1101
 * minimum zone), and the Phillips grid method. Most inputs are exact lines or planes with one
 * point raised by a known bump, so the fitted coefficients and the remaining flatness are known in
 * advance. Grid builds the crossing-line figure that Phillips closes and levels, and Flatness
 * reduces a figure to the spread between its highest and lowest point heights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calsaria.Support.Maths;
using Xunit;

namespace Program.Tests.Support
{
    public class MathsTests
    {
        [Fact]
        public void FitabAndFitlinFitAStraightLine()
        {
            double[] x = { 0, 1, 2, 3, 4 };
            // y = 2 + 3x, with 0.1 added at x = 2 only.
            double[] y = x.Select(v => 2 + 3 * v + (v == 2 ? 0.1 : 0)).ToArray();
            var ab = new Fitab(x, y);
            // The bump sits at the mean x, so it moves only the intercept, by 0.1/5 = 0.02. The
            // residuals are 0.08 at x = 2 and -0.02 at the other four points, so chi-square is
            // 0.0064 + 4·0.0004 = 0.008.
            Assert.Equal(2.02, ab.A, 9);
            Assert.Equal(3.0, ab.B, 9);
            Assert.Equal(0.008, ab.Chi2, 9);
            // With both x values equal the slope is undefined, and chi-square comes out as NaN
            // rather than an exception.
            Assert.True(double.IsNaN(new Fitab(new double[] { 1, 1 }, new double[] { 1, 2 }).Chi2));

            // Fitlin with the straight-line basis and null as the third argument matches Fitab's
            // results.
            var lin = new Fitlin(x, y, null, Fitlin.LineToApproximate);
            lin.Fit();
            Assert.Equal(2.02, lin.Parameters[0], 9);
            Assert.Equal(3.0, lin.Parameters[1], 9);
            // 2.02 + 3·2 = 8.02 is the value on the fitted line, not the raised data point 8.1.
            Assert.Equal(8.02, lin.CalculatePoint(2), 9);
            Assert.Equal(0.008, lin.Chisq, 9);
        }

        [Fact]
        public void SplinePassesThroughPointsAndRejectsOutside()
        {
            double[] x = { 0, 1, 2, 3, 4, 5 };
            var s = new Spline(x, x.Select(v => v * v).ToArray());
            // Rounded to 9 places, the spline returns the knot values exactly.
            Assert.Equal(new[] { 0.0, 1, 4, 9, 16, 25 }, s.Interpolate(x).Select(v => Math.Round(v, 9)));
            double mid = s.Interpolate(2.5);
            // x² is 6.25 at 2.5; the range only checks that the spline stays close to it.
            Assert.InRange(mid, 6.0, 6.5);
            // Outside the knot range the result is negative infinity below and positive infinity
            // above.
            Assert.Equal(double.NegativeInfinity, s.Interpolate(-1));
            Assert.Equal(double.PositiveInfinity, s.Interpolate(6));
            int last = 5;
            Assert.Equal(0, Spline.INTONE(x, 6, 5, ref last));
            // Three points are rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => new Spline(new[] { 0.0, 1, 2 }, new[] { 0.0, 1, 4 }));
            var rx = Enumerable.Reverse(x).ToArray();
            // Knots in descending order give the same value at 2.5 as the ascending spline.
            var down = new Spline(rx, rx.Select(v => v * v).ToArray());
            Assert.Equal(mid, down.Interpolate(2.5), 9);
        }

        [Fact]
        public void IirBiQuadFormsAgreeAndQ31Scales()
        {
            // y[n] = x[n] + 0.5 y[n-1]
            var f = new IirBiQuad(1, 0, 0, 1, -0.5, 0, 2);
            // f and f1 hold the same coefficients but run separately, so each has its own state: f
            // runs the batch Filter and f1 the direct form 1 step by step.
            var f1 = new IirBiQuad(1, 0, 0, 1, -0.5, 0, 2);
            // The impulse response of the equation above is 1, 0.5, 0.25; the last constructor
            // argument 2 doubles it to 2, 1, 0.5.
            Assert.Equal(new[] { 2.0, 1, 0.5 }, f.Filter(1.0, 0, 0));
            Assert.Equal(new[] { 2.0, 1, 0.5 }, new[] { 1.0, 0, 0 }.Select(f1.FilterDirectForm1));

            // 2^30 reads as 0.5, which shows a scale of 2^31; 0.5 · 0.5 = 0.25.
            Assert.Equal(0.5, new Q31(1L << 30).DoubleValue);
            Assert.Equal(0.25, (new Q31(1L << 30) * new Q31(1L << 30)).DoubleValue);
            Assert.Equal(0.75, (new Q31(0.5) + new Q31(0.25)).DoubleValue, 8);
            // 1e10 is far outside the Q31 range, and IntegerValue comes out as long.MaxValue.
            Assert.Equal(long.MaxValue, new Q31(1e10).IntegerValue);
            var q = new IirBiQuadQ31(0.5, 0, 0, 0.999999999, -0.5, 0, 0);
            // b0 is 0.5 with a feedback of 0.5: an input of 0.5 gives 0.25, and a following zero
            // input gives 0.25 · 0.5 = 0.125.
            Assert.Equal(0.25, q.Filter(new Q31(0.5)).DoubleValue, 6);
            Assert.Equal(0.125, q.Filter(new Q31(0L)).DoubleValue, 6);
        }

        /// <summary>
        /// The tilted plane z = 1 - 0.1x + 0.2y, shared by the regression and grid tests.
        /// </summary>
        static double Plane(double x, double y) => 1 + 0.2 * y - 0.1 * x;

        [Fact]
        public void LinearRegressionEndPointAndIso1101()
        {
            // The nine points of a 3 × 3 grid at 0, 1 and 2 in x and y, with the middle point
            // raised by 0.05.
            var pts = (from x in new[] { 0.0, 1, 2 } from y in new[] { 0.0, 1, 2 } select new[] { x, y }).ToArray();
            double[] px = pts.Select(p => p[0]).ToArray(), py = pts.Select(p => p[1]).ToArray();
            double[] pz = pts.Select(p => Plane(p[0], p[1]) + (p[0] == 1 && p[1] == 1 ? 0.05 : 0)).ToArray();

            var reg = new CLinearRegression(px, py, pz, pts.Length);
            // The bump sits at the mean x and y, so only the offset moves. Get_Coeff_c gives 0.1
            // for the x slope of -0.1, so c carries the opposite sign of the x slope.
            Assert.Equal(0.2, reg.Get_Coeff_b(), 9);
            Assert.Equal(0.1, reg.Get_Coeff_c(), 9);
            // phiY is the angle whose tangent is the y slope b.
            Assert.Equal(Math.Atan(0.2), reg.Get_phiY(), 9);
            // The three-argument form fits a line z = a + b·x: the values 1, 1.5, 2 at x 0, 1, 2
            // give a = 1 and b = 0.5.
            var line = new CLinearRegression(new[] { 0.0, 1, 2 }, new[] { 1.0, 1.5, 2 }, 3);
            Assert.Equal(1.0, line.Get_Coeff_a(), 9);
            Assert.Equal(0.5, line.Get_Coeff_b(), 9);
            // Points on one line along x: the plane goes through the fitted line, level across it.
            double[] lx = { 0, 0.1, 0.2, 0.3 };
            // y is zero throughout, so the y slope comes out 0; c is the x slope 0.0005 with its
            // sign reversed, as in the plane case.
            var along = new CLinearRegression(lx, new double[4], lx.Select(v => 0.001 + 0.0005 * v).ToArray(), 4);
            Assert.Equal(0.001, along.Get_Coeff_a(), 12);
            Assert.Equal(0.0, along.Get_Coeff_b(), 12);
            Assert.Equal(-0.0005, along.Get_Coeff_c(), 12);

            // The end-point fit gives the plane's offset without the bump, 1, and the same slopes.
            var end = new CEndPoint(px, py, pz);
            Assert.Equal(1.0, end.Get_Coeff_a(), 9);
            Assert.Equal(0.2, end.Get_Coeff_b(), 9);
            Assert.Equal(0.1, end.Get_Coeff_c(), 9);

            // Minimum zone: the eight outer points lie on one plane, the bump 0.05 above it.
            var iso = new CISO1101(px, py, pz, pts.Length, reg.Get_Coeff_a(), reg.Get_Coeff_b(), reg.Get_Coeff_c());
            // The zone is 0.05 wide, and its middle plane lies 0.025 above the outer plane: 1 +
            // 0.025 = 1.025.
            Assert.Equal(1.025, iso.Get_Coeff_a(), 6);
            Assert.Equal(0.2, iso.Get_Coeff_b(), 6);
            Assert.Equal(0.1, iso.Get_Coeff_c(), 6);

            // Straightness (2D): zone between the lower line z = 0.5 y and the peaks 0.2 above it.
            double[] y2 = { 0, 1, 2, 3, 4 };
            double[] z2 = { 0, 0.7, 1, 1.7, 2 };
            var fit = new Fitab(y2, z2);
            // The straight-line fit of the points is passed in as the starting line.
            var iso2 = new CISO1101(y2, z2, 5, fit.A, fit.B);
            // The lower line is z = 0.5y and the peaks lie 0.2 above it, so the middle line is 0.1
            // above: a = 0.1.
            Assert.Equal(0.1, iso2.Get_Coeff_a(), 9);
            Assert.Equal(0.5, iso2.Get_Coeff_b(), 9);
            Assert.Equal(Math.Atan(0.5), iso2.GetISO1101PhiX(), 9);
        }

        /// <summary>
        /// 3 x 3 crossing lines, one point between crossings; every line measured with its own
        /// offset, the surface a tilted plane with a bump of 0.05 at the middle crossing.
        /// </summary>
        static CInterfaceFigure Grid(double bump)
        {
            // Only the crossing at (1, 1) is raised; it lies on one longitudinal and one
            // transversal line.
            Func<double, double, double> h = (x, y) => Plane(x, y) + (x == 1 && y == 1 ? bump : 0);
            // Longitudinal line n runs along x at y = n, with 5 points 0.5 apart, offset by 0.3·n.
            var lon = Enumerable.Range(0, 3).Select(n => new CInterfaceLine(Enumerable.Range(0, 5)
                .Select(p => new CInterfacePoint(p * 0.5, n, h(p * 0.5, n) + 0.3 * n)).ToList())).ToList();
            // Transversal line t runs along y at x = t, offset by -0.2·t; each line's offset is
            // constant along it.
            var tra = Enumerable.Range(0, 3).Select(t => new CInterfaceLine(Enumerable.Range(0, 5)
                .Select(q => new CInterfacePoint(t, q * 0.5, h(t, q * 0.5) - 0.2 * t)).ToList())).ToList();
            // Each line has 5 points 0.5 apart, so the lines cross at every second point; the 2, 2
            // arguments are step counts that a later test replaces with the line count 3.
            return new CInterfaceFigure(5, 5, 0.5, 0.5, 2, 2, lon, tra);
        }

        static double Flatness(CInterfaceFigure f)
        {
            // Heights are taken from both line sets, so crossing points appear twice; this does
            // not change the max minus min.
            var hs = f.LongitudinalLines.Concat(f.TransversalLines).SelectMany(l => l.Points).Select(p => p.Height).ToList();
            return hs.Max() - hs.Min();
        }

        [Fact]
        public void PhillipsClosesGridAndRemovesTilt()
        {
            var ph = new Phillips(Grid(0.05));
            // Each line's offset is constant, so closing the grid leaves no error.
            Assert.Equal(0.0, ph.MaxClosingError, 9);
            Assert.Equal(0.05, Flatness(ph.GetPhillipsHeights("ISO1101")), 6);
            Assert.Equal(0.05, Flatness(ph.GetPhillipsHeights("LSE")), 6);
            // EndPoint takes the unit normal's components as slopes (small-angle form).
            Assert.InRange(Flatness(ph.GetPhillipsHeights("EndPoint")), 0.05, 0.06);
            // GetHeights keeps the tilt: over x 0 to 2 and y 0 to 2 the plane spans 0.2·2 + 0.1·2
            // = 0.6, and the bump at 1.15 lies inside that span.
            Assert.Equal(0.6, Flatness(ph.GetHeights()), 6);
            // Step counts given as the numbers of lines close and fit the same grid.
            var counted = Grid(0.05);
            counted.StepCountLongitudinal = counted.StepCountTransversal = 3;
            Assert.Equal(0.05, Flatness(new Phillips(counted).GetPhillipsHeights("LSE")), 6);
            string xml = System.IO.Path.GetTempFileName();
            // The levelled figure is written to a temporary XML file and read back; the flatness
            // is unchanged and the figure has one area.
            ph.GetPhillipsHeights("ISO1101").WriteXml(xml);
            var back = CInterfaceFigure.ReadXml(xml);
            Assert.Equal(0.05, Flatness(back), 6);
            Assert.Single(back.Areas);
            var bad = Grid(0);
            bad.LongitudinalLines[0].Points.RemoveAt(4);
            Assert.Equal("GridNotMatchException", Assert.ThrowsAny<Exception>(() => new Phillips(bad)).GetType().Name);
        }

        [Fact]
        public void LinesAndTrianglesCompareByIndices()
        {
            var pts = new[] { new CVector(0, 0, 0), new CVector(1, 0, 0), new CVector(0, 1, 0) };
            var line = new CLine(0, 1, 2, -1, pts);
            // Comparing with null returns false for both == and Equals instead of throwing.
            Assert.False(line == null || line.Equals(null));
            // (0, 1, 2, -1) and (1, 0, -1, 2) count as the same line, so the set keeps one entry.
            Assert.Single(new HashSet<CLine> { line, new CLine(1, 0, -1, 2, pts) });
            var tri = new CTriangle(0, 1, 2, pts);
            Assert.False(tri == null || tri.Equals(null));
            Assert.Single(new HashSet<CTriangle> { tri, new CTriangle(0, 1, 2, pts) });
        }
    }
}
