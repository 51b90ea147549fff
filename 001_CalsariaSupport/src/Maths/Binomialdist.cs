namespace Calsaria.Support.Maths
{
	internal class Binomialdist : Beta
	{
		/* Binomial distribution:
		   Follows O. Kennedy Vetterling: Numerical Recipies in C.                */

		private int n;
		private double pe;
		private double fac;

		private Binomialdist(int nn, double ppe)
		{
			n = nn;
			pe = ppe;
			// Both probabilities must lie strictly inside (0, 1) because p(k) takes the logarithm
			// of pe and of 1 - pe.
			if (n <= 0 || pe <= 0.0 || pe >= 1.0) throw new System.Exception("bad args in Binomialdist");
			// This is computed once here because every call of p(k) uses it.
			fac = Gamma.gammln(n + 1.0);
		}

		/// <summary>
		/// Probability of getting k
		/// </summary>
		/// <param name="k"></param>
		/// <returns></returns>
		private double p(int k)
		{
			if (k < 0) throw new System.Exception("bad k in Binomialdist");
			if (k > n) return 0.0;
			return System.Math.Exp(k * System.Math.Log(pe) + (n - k) * System.Math.Log(1.0 - pe) + fac - Gamma.gammln(k + 1.0)
				- Gamma.gammln(n - k + 1.0));
		}

		/// <summary>
		/// Probability of getting fewer than k
		/// </summary>
		/// <param name="k"></param>
		/// <returns></returns>
		private double cdf(int k)
		{
			if (k < 0) throw new System.Exception("bad k in Binomialdist");
			// Fewer than zero successes is impossible and fewer than n + 1 is certain, so these
			// ends need no betai call.
			if (k == 0) return 0.0;
			if (k > n) return 1.0;
			return 1.0 - betai(k, n - k + 1.0, pe);
		}

		/// <summary>
		/// Return the smallest value k such that the distribution function CDF(k) exceeds p //
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		private int invcdf(double p)
		{
			int a, b, c;
			int dj = 1;

			if (p <= 0.0 || p >= 1.0) throw new System.Exception("bad p in Binomialdist");
			// The search starts near the mean n*pe, clamped to 0..n, so only a few doublings are
			// needed.
			a = System.Math.Max(0,System.Math.Min(n,(int)(n*pe)));

			if (p < cdf(a))
			{
				do
				{
					a = System.Math.Max(a - dj, 0);
					dj += dj;
				} while (p < cdf(a));
				b = a;
				c = a + dj/2;
			}
			else
			{
				do
				{
					// The step doubles on each pass. Capping at n + 1, where cdf is 1, ends the
					// loop because p is below 1.
					a = System.Math.Min(a + dj, n + 1);
					dj += dj;
				} while (p > cdf(a));
				c = a;
				b = a - dj/2;
			}
			while (c - b > 1)
			{
				a = (b + c)/2;
				if (p < cdf(a)) c = a;
				else b = a;
			}
			return b;
		}
	}
}
