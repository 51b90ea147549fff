/*
 * Computes the regularized incomplete beta function I_x(a, b). betai builds a prefactor from three
 * Gamma.gammln calls plus the logs of x and 1 − x, then multiplies it by a continued fraction from
 * betacf. It evaluates that fraction either directly or in mirrored form, whichever side of the
 * mean x lies on. Arguments out of range throw a plain Exception instead of returning a value.
 */
using System;

namespace Calsaria.Support.Maths
{
	/// <summary>
	/// Logarithm of the gamma function (Lanczos approximation)
	/// </summary>
	internal static class Gamma
	{
		private static readonly double[] _cof = { 76.18009172947146, -86.50532032941677, 24.01409824083091,
			-1.231739572450155, 0.1208650973866179e-2, -0.5395239384953e-5 };

		/// <summary>
		/// ln(Gamma(x)) for x > 0
		/// </summary>
		public static double gammln(double x)
		{
			if (x <= 0.0) throw new System.Exception("bad arg in gammln");
			double y = x;
			double tmp = x + 5.5;
			tmp -= (x + 0.5) * Math.Log(tmp);
			double ser = 1.000000000190015;
			// y is incremented before each division, so the six terms divide by x + 1 through x +
			// 6.
			for (int j = 0; j < _cof.Length; j++) ser += _cof[j] / ++y;
			return -tmp + Math.Log(2.5066282746310005 * ser / x);
		}
	}

	/// <summary>
	/// Incomplete beta function
	/// </summary>
	internal class Beta
	{
		private const double EPS = 1.0e-15;
		private const double FPMIN = 1.0e-300;

		/// <summary>
		/// Regularized incomplete beta function I_x(a, b)
		/// </summary>
		public double betai(double a, double b, double x)
		{
			if (a <= 0.0 || b <= 0.0) throw new System.Exception("bad a or b in betai");
			if (x < 0.0 || x > 1.0) throw new System.Exception("bad x in betai");
			// The endpoints are returned exactly, so the logs of x and 1 − x below are only taken
			// for values strictly between 0 and 1.
			if (x == 0.0 || x == 1.0) return x;
			double bt = Math.Exp(Gamma.gammln(a + b) - Gamma.gammln(a) - Gamma.gammln(b) + a * Math.Log(x) + b * Math.Log(1.0 - x));
			// The fraction converges quickly only below (a + 1) / (a + b + 2), so the code uses
			// the symmetry I_x(a, b) = 1 − I_(1−x)(b, a) above it. For a = 2 and b = 3 the
			// threshold is 3/7 ≈ 0.43: x = 0.3 goes direct, and x = 0.6 becomes 1 − bt · betacf(3,
			// 2, 0.4) / 3.
			if (x < (a + 1.0) / (a + b + 2.0)) return bt * betacf(a, b, x) / a;
			return 1.0 - bt * betacf(b, a, 1.0 - x) / b;
		}

		/// <summary>
		/// Continued fraction of the incomplete beta function (modified Lentz)
		/// </summary>
		private double betacf(double a, double b, double x)
		{
			double qab = a + b, qap = a + 1.0, qam = a - 1.0;
			double c = 1.0;
			double d = 1.0 - qab * x / qap;
			// Near-zero denominators are replaced by FPMIN, so the later 1/d and aa/c never divide
			// by zero.
			if (Math.Abs(d) < FPMIN) d = FPMIN;
			d = 1.0 / d;
			double h = d;
			// The loop is capped at 9999 rounds, and if the fraction has not converged by then,
			// the current h is returned without any signal.
			for (int m = 1; m < 10000; m++)
			{
				int m2 = 2 * m;
				double aa = m * (b - m) * x / ((qam + m2) * (a + m2));
				d = 1.0 + aa * d;
				if (Math.Abs(d) < FPMIN) d = FPMIN;
				c = 1.0 + aa / c;
				if (Math.Abs(c) < FPMIN) c = FPMIN;
				d = 1.0 / d;
				h *= d * c;
				aa = -(a + m) * (qab + m) * x / ((a + m2) * (qap + m2));
				d = 1.0 + aa * d;
				if (Math.Abs(d) < FPMIN) d = FPMIN;
				c = 1.0 + aa / c;
				if (Math.Abs(c) < FPMIN) c = FPMIN;
				d = 1.0 / d;
				double del = d * c;
				h *= del;
				// Stops once a full even-plus-odd step changes h by a factor within EPS of 1.
				if (Math.Abs(del - 1.0) <= EPS) break;
			}
			return h;
		}
	}
}
