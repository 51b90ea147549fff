using System;

namespace Calsaria.Support.Maths
{
	/// <summary>
	/// Least-squares fit of the straight line y = A + B * x
	/// </summary>
	public class Fitab
	{
		public double A { get; private set; }
		public double B { get; private set; }

		/// <summary>
		/// Sum of the squared residuals
		/// </summary>
		public double Chi2 { get; private set; }

		public Fitab(double[] x, double[] y)
		{
			int n = x.Length;
			double sx = 0.0, sy = 0.0, st2 = 0.0, b = 0.0;
			for (int i = 0; i < n; i++)
			{
				sx += x[i];
				sy += y[i];
			}
			double sxoss = sx / n;
			for (int i = 0; i < n; i++)
			{
				double t = x[i] - sxoss;
				st2 += t * t;
				b += t * y[i];
			}
			// With all x equal, st2 is 0 and A, B and Chi2 come out NaN.
			B = b / st2;
			A = (sy - sx * B) / n;
			double chi2 = 0.0;
			for (int i = 0; i < n; i++)
			{
				double r = y[i] - A - B * x[i];
				chi2 += r * r;
			}
			Chi2 = chi2;
		}
	}
}
