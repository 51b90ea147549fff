using System;
using System.Collections.Generic;
using System.Windows;

namespace Calsaria.Support.Maths
{
	public class Spline : ISpline
	{
		/// <summary>
		/// With p infinite, 1/p is zero and every tension term in CUBSM1 vanishes, so the spline
		/// passes exactly through the points.
		/// </summary>
		public const double DefaultPValue = double.PositiveInfinity;

		#region Public methods

		public Spline(double[] x, double[] y) : this (Spline2.GetPointsListFromArrays(x, y))
		{
		}

		public Spline(List<Point> points)
		{ 
			_points = points;

			_a = new double[_points.Count];
			_b = new double[_points.Count];
			_c = new double[_points.Count];
			_d = new double[_points.Count];
			_yy = new double[_points.Count];


			double[] x = new double[_points.Count];
			double[] y = new double[_points.Count];

			for (int i = 0; i < _points.Count; i++)
			{
				x[i] = _points[i].X;
				y[i] = _points[i].Y;
			}

			// CUBSM1 names its outputs D, C, B, A in that order, so _a receives the cubic
			// coefficients and _d the values at the points. CUBSM1 needs at least five points.
			if (!CUBSM1(_points.Count, x, y, DefaultPValue, _yy, _a, _b, _c, _d))
				throw new ArgumentException("Cannot build a spline through these points; at least five are needed", nameof(points));

			SensorSplineData = new SplineInterval[_points.Count];
			for (int i = 0; i < _points.Count; i++)
			{
				// The last entry has zero cubic, quadratic and linear coefficients and holds only
				// the value at the last point.
				SensorSplineData[i] = new SplineInterval(CoefficientA[i], CoefficientB[i], CoefficientC[i], CoefficientD[i], _points[i].X);
			}
		}

		public double Interpolate(double x)
		{
			// Determine the correct interval 

			int iInterval;

			// Case 1: The first element of the array is MINIMUM and the last one MAXIMUM
			if (SensorSplineData[0].X < SensorSplineData[1].X)
			{
				// The direction is taken from the first two points only, so the table must be
				// strictly monotonic throughout.
				if (x < SensorSplineData[0].X)
				{
					// The requested measured value is less than the smallest value found in the calibration table
					return Double.NegativeInfinity;
				}
				else if (x > SensorSplineData[SensorSplineData.Length - 1].X)
				{
					// The requested measured value is greater than the highest value found in the calibration table
					return Double.PositiveInfinity;
				}

				// Determines which interval of the spline is for the measured value
				for (iInterval = 0; iInterval < SensorSplineData.Length - 1; iInterval++)
				{
					// For x equal to the last point the loop runs to the end and the last entry is
					// used. Example: points 0..4 and x = 4 give iInterval 4.
					if (x < SensorSplineData[iInterval + 1].X)
						break; // It's the current interval
				}
			}
			// Case 2: The first element of the array is MAXIMUM and the last one MINIMUM
			else
			{
				if (x < SensorSplineData[SensorSplineData.Length - 1].X)
				{
					// The requested measured value is less than the smallest value found in the calibration table
					return Double.NegativeInfinity;
				}
				else if (x > SensorSplineData[0].X)
				{
					// The requested measured value is greater than the highest value found in the calibration table
					return Double.PositiveInfinity;
				}

				// Determines which interval of the spline is for the measured value
				for (iInterval = 0; iInterval < SensorSplineData.Length - 1; iInterval++)
				{
					if (x > SensorSplineData[iInterval + 1].X)
						break; // It's the current interval
				}

				// The offsets are zero or negative here, which matches the negative reciprocal
				// widths CUBSM1 computes for a descending table.
				x -= SensorSplineData[iInterval].X;
				SplineInterval interval = SensorSplineData[iInterval];
				return ((interval.A * x + interval.B) * x + interval.C) * x + interval.D;

			}

			// Interpolate and return the calibration measured value

			return SensorSplineData[iInterval].Interpolate(x);
		}

		/// <summary>
		/// Out-of-range elements come back as infinities, not as exceptions.
		/// </summary>
		public double[] Interpolate(double[] x)
		{
			double[] result = new double[x.Length];

			for (int i = 0; i < x.Length; i++)
			{
				result[i] = Interpolate(x[i]);
			}

			return result;
		}
		#endregion

		#region Properties

		private double[] _a;

		/// <summary>
		/// This returns the internal array. Later changes to it do not reach Interpolate, which
		/// uses the values copied into SensorSplineData.
		/// </summary>
		public double[] CoefficientA
		{
			get
			{
				return _a;
			}
		}

		private double[] _b;

		public double[] CoefficientB
		{
			get
			{
				return _b;
			}
		}

		private double[] _c;

		public double[] CoefficientC
		{
			get
			{
				return _c;
			}
		}

		private double[] _d;

		public double[] CoefficientD
		{
			get
			{
				return _d;
			}
		}

		private double[] _yy;

		private List<Point> _points;

		public SplineInterval[] SensorSplineData
		{
			get;
			private set;
		}

		public double[] XValues
		{
			get
			{
				// A new array is built on every call.
				double[] result = new double[_points.Count];

				for (int i = 0; i < _points.Count; i++)
				{
					result[i] = _points[i].X;
				}

				return result;
			}
		}

		#endregion

		#region Static methods

		/// <summary>
		/// This member function has been partially adopted from the spline cube-fitting routine in "Computer Opration of Manipulators, W. T. Park et al, Springer Verlag, Berlin"
		/// This routine (CUBSM1) calculates the coefficients of the cubic splines from an arbitrary list of points for use with SPLEVL.
		/// Although 1 dimensional piecewise continuous cubic polynomials of the form (d*(x-xi)**3 + c*(x-xi)**2 + b*(x-xi) + a)
		/// are determined, it is more efficient to perform type-conversions in this routine.  It is this type-conversion routine
		/// which accomplishes the piecewise cubic polynomial splining.
		/// 
		/// Remarks: The Y2-array should contain initial guesses for the unknown variables.
		/// The steps between points should differ by at least 2*EPS
		/// </summary>
		/// <param name="n">The number of points</param>
		/// <param name="X">Points for the X coordinates</param>
		/// <param name="Y">Points for the Y coordinates</param>
		/// <param name="p">p is the tension constant. p = infinity corresponds to a cubic interpolation, while p = 0 corresponds to linear interpolation</param>
		/// <param name="Y2">See remarks below</param>
		/// <param name="D">EPS = 4.45E-16</param>
		/// <param name="C"></param>
		/// <param name="B"></param>
		/// <param name="A"></param>
		/// <returns></returns>
		public static bool CUBSM1(int n, double[] X, double[] Y, double p, double[] Y2, double[] D, double[] C, double[] B, double[] A)
		{
			int np1, nm1, nm2;
			double xiphx, pinv, pkod4;
			double dri, dri0, dri1, hi, t1, tk;

			double bb;
			const double EPS = 4.45E-16;
			
			// With fewer than five points this returns false without touching the arrays.
			if (n < 5)  return false;

			np1 = n - 1; nm1 = n - 2; nm2 = n - 3;

			// D holds reciprocal widths, and a repeated X gives an infinite entry. Example: X = 0,
			// 2 gives D[0] = 0.5.
			for (int i = 0; i < np1; i++)
			{
				D[i] = 1d / (X[i + 1] - X[i]);
			}
			// The row loop reads D two intervals ahead, so its last row reads this zero.
			D[n - 1] = 0d;

			pinv = 1d / p;
			pkod4 = pinv;
			dri0 = D[0];
			dri1 = D[1];
			tk = (Y[1] - Y[0]) * dri0;
			// With p infinite each row reduces to A = 2(h[i] + h[i+1]), B = h[i+1], C = 0, with a
			// right side of 6 times the slope change. That is the tridiagonal system for the
			// interior second derivatives.
			for (int i = 0; i < nm1; i++)
			{
				int ip1 = i + 1, ip2 = i + 2;
				dri = D[ip2];
				hi = 1d / p;
				bb = dri0 + dri1;
				A[i] = 2d / dri0 + 2d / dri1 + 6d * (dri0 * dri0 * pinv + bb * bb * pkod4 + dri1 * dri1 * hi);
				B[i] = 1d / dri1 - 6d * dri1 * (pkod4 * bb + hi * (dri1 + dri));
				C[i] = 6d * hi * dri1 * dri;
				t1 = (Y[ip2] - Y[ip1]) * dri1;
				Y2[i] = 6d * (t1 - tk);
				dri0 = dri1;
				dri1 = dri;
				pinv = pkod4;
				pkod4 = hi;
				tk = t1;

			}

			// The solve runs in place, and the n - 2 interior second derivatives come back in
			// Y2[0..n-3].
			if (!PENTAS(nm1, A, B, C, Y2, 100d * EPS)) return false; // Calculation completed with failure

			// Shifting top-down moves each value before it is overwritten, aligning Y2[i] with
			// point i. The zero ends then give a natural spline.
			for (int i = nm2; i >= 0; i--)
			{
				Y2[i + 1] = Y2[i];
			}

			Y2[0] = 0.0d;
			Y2[np1] = 0.0d;
			tk = 0d;
			for (int i = 0; i < np1; i++)
			{
				int ip1 = i + 1;
				// B keeps the reciprocal width because D is overwritten next with the cubic
				// coefficient.
				B[i] = D[i];
				dri = D[i] * (Y2[ip1] - Y2[i]);
				D[i] = dri / 6d;
				A[i] = Y[i] - (dri - tk) / p;
				C[i] = Y2[i] / 2d;
				tk = dri;
			}
			A[n - 1] = Y[n - 1] + tk / p;
			// This needs every A, including A[n-1], set first. B becomes the slope at point i: the
			// chord slope minus h(Y2[i+1] + 2 Y2[i])/6.
			for (int i = 0; i < np1; i++)
			{
				int ip1 = i + 1;
				xiphx = B[i];
				B[i] = (A[ip1] - A[i]) * xiphx - (Y2[ip1] + 2d * Y2[i]) / (6d * xiphx);
			}
			return true;


		}

		/// <summary>
		/// Solves the system [A][Y2] = [F]. The cubic spline fit and interpolation procedures have deduced pentadiagonal matrices,
		/// due to the fact that rolling splines are based on piecewise cubic polynomials with a continouous first and second derivative.
		/// The fopllowing function has been adopted from B. Rath's Fortran IV routine PENTAS, which solves a pentadiagonal matrix.
		/// </summary>
		/// <param name="n">System dimension</param>
		/// <param name="A">Main diagonal</param>
		/// <param name="B">1st parallel, first diagonal</param>
		/// <param name="C">Second parallel, second diagonal</param>
		/// <param name="F">Input right values</param>
		/// <param name="eps">Epsilon</param>
		/// <returns>True if the solution is defined</returns>
		public static bool PENTAS(int n, double[] A, double[] B, double[] C, double[] F, double eps)
		{
			// This eliminates without pivoting and overwrites A, B and C. A pivot smaller than eps
			// returns false with the arrays partly changed. The solution is written to F.
			double aii;
			double bip1;
			double cip2;
			double dim1 = 0.0;
			double dim2 = 0.0;
			double eim1 = 0.0;
			double eim2 = 0.0;
			double fi = 0.0;
			double fim1 = 0.0;
			double fim2 = 0.0;
			double aim1m2 = 0.0;
			double aim2m2 = 0.0;

			for (int i = 0; i < n; i++)
			{
				aii = A[i] - aim1m2 * dim2 - aim2m2 * fim1;

				if (System.Math.Abs(aii) < eps)
				{
					return false;
				}

				bip1 = B[i];
				fi = dim2;
				dim2 = (bip1 - aim1m2 * dim1) / aii;
				B[i] = dim2;
				cip2 = C[i];
				fim1 = dim1;
				dim1 = cip2 / aii;
				C[i] = dim1;
				A[i] = (F[i] - fim2 * aim2m2 - eim1 * aim1m2) / aii;
				fim2 = eim1;
				eim1 = A[i];
				aim1m2 = bip1 - fi * eim2;
				aim2m2 = eim2;
				eim2 = cip2;
			}

			// Back substitution runs from the last unknown upward.
			dim1 = 0.0;
			dim2 = A[n - 1];
			F[n - 1] = dim2;

			for (int i = n - 2; i >= 0; i--)
			{
				F[i] = A[i] - B[i] * dim2 - C[i] * dim1;
				dim1 = dim2;
				dim2 = F[i];
			}

			return true;
		}

		/// <summary>
		/// Finds the bracketing values i and i+1 such that x[i] &lt;= x &lt;= x[i+1]
		/// </summary>
		/// <param name="X"></param>
		/// <param name="n"></param>
		/// <param name="V"></param>
		/// <param name="i"></param>
		/// <returns></returns>
		public static int INTONE(double[] X, int n, double V, ref int i)
		{
			// i is a starting guess, typically kept from a previous call. A return of 3 means V
			// lies outside X[0]..X[n-1]. X must be ascending.
			if (i >= n - 1) i = 0;

			if (V < X[0] || V > X[n - 1])
			{
				return 3;
			}
			else
			{
				int j;

				if (V < X[i])
				{
					j = i;
					i = 0;
				}
				else
				{
					// When V already lies in [X[i], X[i+1]], the guess is kept without a search.
					if (V <= X[i + 1])
					{
						return 0;
					}
					else
					{
						j = n;
					}
				}

				while (j > (i + 1))
				{
					int mov = (i + j) / 2;
					if (V < X[mov])
					{
						j = mov; // Argument is in the lower half of vector
					}
					else
					{
						i = mov; // Argument is in the upper half of vector
					}
				}
				return 0;  // Both i and i+1 now contain the proper values
			}
		}

		#endregion
	}
}
