using System;

namespace Calsaria.Support.Maths
{
	/// <summary>
	/// From Numerical Recepies in C
	/// </summary>
	public class Fitlin
	{
		/// <summary>
		/// This is weighted linear least squares for y = sum of Parameters[j] * f_j(x), where the
		/// f_j are the values Function returns.
		/// </summary>
		private int _dataPointsCount;
		private int _functionsCount;
		private double[] _x; // X
		private double[] _y; // Y
		private double[] _sig; // Standard deviations
		/// <summary>
		/// Here true marks a fitted parameter and false a held one.
		/// </summary>
		private bool[] _ia; // Array ia[0..number_of_parameters-1] is the input list of parameters. A zero entry
							// indicates that the  corresponding parameter (the corresponding element in function) is to be held fixed.
							// Non-zero elements indicate parameters that lfit is to fit for.

		public double[] RawValuesX
		{
			get
			{
				return _x;
			}
		}

		public double[] RawValuesY
		{
			get
			{
				return _y;
			}
		}

		public Funcs Function
		{
			get;
			private set;
		}

		public static double[] LineToApproximate(double x)
		{
			double[] result = new double[2];

			result[0] = 1d;
			result[1] = x;

			return result;
		}

		/// <summary>
		/// The order cos, sin, constant is what TransformSinParameters expects.
		/// </summary>
		public static double[] SinToApproximate(double x)
		{
			double[] result = new double[3];

			result[0] = Math.Cos(x);
			result[1] = Math.Sin(x);
			result[2] = 1d;

			return result;
		}

		public static double[] Sin2ToApproximate(double x)
		{
			double[] result = new double[5];

			result[0] = Math.Cos(x);
			result[1] = Math.Sin(x);
			result[2] = 1d;
			result[3] = Math.Cos(2.0 * x);
			result[4] = Math.Sin(2.0 * x);

			return result;
		}

		public static double[] Sin3ToApproximate(double x)
		{
			double[] result = new double[8];

			result[0] = Math.Cos(x);
			result[1] = Math.Sin(x);
			result[2] = 1d;
			result[3] = Math.Cos(2.0 * x);
			result[4] = Math.Sin(2.0 * x);
			result[5] = Math.Cos(3.0 * x);
			result[6] = Math.Sin(3.0 * x);
			// The last basis term adds a linear drift.
			result[7] = x;

			return result;
		}

		/// <summary>
		/// This sums over Parameters.Length terms, so the function must return at least that many
		/// values. Before Fit, every free parameter is zero.
		/// </summary>
		public double CalculatePoint(double x, Funcs function)
		{
			double result = 0;
			double[] ress = function(x);
			for (int i = 0; i < Parameters.Length; i++)
			{
				result = result + Parameters[i] * ress[i];
			}
			return result;
		}

		public double CalculatePoint(double x)
		{
			return CalculatePoint(x, Function);
		}

		public double[] Parameters
		{
			get;
			private set;
		}

		public double[,] CoVar
		{
			get;
			private set;
		}

		public double Chisq
		{
			get;
			private set;
		}


		/// <summary>
		/// This rewrites a[0] cos x + a[1] sin x as R sin(x + phase), with the phase folded into
		/// [-pi/2, pi/2], so R can be negative. Example: a = (1, -1) gives atan2 = 3pi/4, folded to
		/// -pi/4, and R = -sqrt2. Entries after index 2 stay zero.
		/// </summary>
		public double[] TransformSinParameters(double[] a)
		{
			double[] retVal = new double[a.Length];
			if (a[0] == 0 && a[1] == 0)
			{
				retVal[0] = a[0];
				retVal[1] = a[1];
			}
			else 
			{
				double phase = Math.Atan2(a[0], a[1]);
				if (phase < -Math.PI / 2)
				{
					phase += Math.PI;
				}
				else if (phase > Math.PI / 2)
				{
					phase -= Math.PI;
				}
				// With no cosine part the phase is 0 and R is the sine coefficient itself.
				retVal[0] = a[0] == 0 ? a[1] : a[0] / Math.Sin(phase);
				retVal[1] = phase;
			}
			retVal[2] = a[2];
			return retVal;
		}

		public Fitlin(double[] xx, double[] yy, double[] ssig, Funcs function)
		{
			_dataPointsCount = xx.Length;
			// The arrays are kept by reference, so later changes by the caller affect Fit.
			_x = xx;
			_y = yy;
			_sig = ssig;
			Function = function;

			if (_sig == null) // If there is no error, create an array of ones
			{
				// With unit sigmas, Chisq is the plain sum of squared residuals.
				_sig = new double[_x.Length];
				for (int i = 0; i < _sig.Length; i++)
				{
					_sig[i] = 1.0;
				}
			}

			// The parameter count comes from evaluating Function at the first x, so at least one
			// point is needed and Function must return the same length for every x.
			_functionsCount = Function(_x[0]).Length;

			Parameters = new double[_functionsCount];
			CoVar = new double[_functionsCount, _functionsCount];
			_ia = new bool[_functionsCount];

			for (int i = 0; i < _functionsCount; i++)
			{
				_ia[i] = true;
			}
		}

		public void Hold(int i, double val)
		{
			_ia[i] = false;
			Parameters[i] = val;
		}

		private void Free(int i)
		{
			_ia[i] = true;
		}

		#region Various functions needed for porting the code

		private double SQR(double val)
		{
			return val * val;
		}

		private void SWAP(ref double a, ref double b)
		{
			double temp = a;
			a = b;
			b = temp;
		}

		/// <summary>
		/// Gauss-Jordan elimination with full pivoting replaces a with its inverse and b with the
		/// solutions.
		/// </summary>
		private void GaussJ(ref double[,] a, ref double[,] b)
		{
			int i, j, k, l, ll;

			int icol = -1;
			int irow = -1;

			int n = a.GetLength(0);
			int m = b.GetLength(1);
			double big, dum, pivinv;

			int[] indxc = new int[n];
			int[] indxr = new int[n];
			int[] ipiv = new int[n];

			for (j = 0; j < n; j++) ipiv[j] = 0;

			for (i = 0; i < n; i++) // Main loop of the reduction equation.
			{
				big = 0.0; // Searching for pivot
				// Only rows and columns not yet pivoted are searched. Using >= lets an all-zero
				// remainder still pick an element, so the singular check below throws.
				for (j = 0; j < n; j++) if (ipiv[j] != 1) for (k = 0; k < n; k++)
					{
						if (ipiv[k] == 0)
						{
							if (System.Math.Abs(a[j, k]) >= big)
							{
								big = System.Math.Abs(a[j, k]);
								irow = j;
								icol = k;
							}
						}
					}

				++(ipiv[icol]);

				// We now have the pivot element, so we interchange rows, if needed, to put the pivot element on the diagonal

				if (irow != icol)
				{
					for (l = 0; l < n; l++) SWAP(ref a[irow, l], ref a[icol, l]);
					for (l = 0; l < m; l++) SWAP(ref b[irow, l], ref b[icol, l]);
				}

				indxr[i] = irow; // We are now ready to divide the pivot row by the pivot
				indxc[i] = icol; // element, located at irow and icol.

				if (a[icol, icol] == 0) throw new System.Exception("gaussj: Singular Matrix");

				pivinv = 1.0 / a[icol, icol];
				a[icol, icol] = 1.0;
				for (l = 0; l < n; l++) a[icol, l] *= pivinv;
				for (l = 0; l < m; l++) b[icol, l] *= pivinv;

				for (ll = 0; ll < n; ll++) if (ll != icol) // Next, reduce the rows except for the pivot one
				{
					dum = a[ll, icol];
					a[ll, icol] = 0.0;
					for (l = 0; l < n; l++) a[ll, l] -= a[icol, l] * dum;
					for (l = 0; l < m; l++) b[ll, l] -= b[icol, l] * dum;
				}
			}

			// Column interchanges are undone in reverse order to restore the inverse's original
			// column order.
			for (l = (n - 1); l >= 0; l--)
			{
				if (indxr[l] != indxc[l])
				{
					for (k = 0; k < n; k++)		SWAP(ref a[k, indxr[l]], ref a[k, indxc[l]]);
				}
			}
		}

		#endregion Various functions needed for porting the code

		// Given a set of measured values yi, at locations xi with the uncertainties sig[i] for a function whose
		// discription is provided by a function function wich returns an array of function values which are multiplied by
		// the parameters a[0..ma-1]. The program returns the values a, chi, and the covariance matrix.

		public void Fit()
		{
			// Held parameters keep their Parameters value, and only the free ones form the normal
			// equations. beta ends up as their covariance.
			int i, j, k, l, m;
			int mf = 0;
			double ym, wt, sum, sig2i;
			double[] afunc = new double[_functionsCount];

			for (j = 0; j < _functionsCount; j++)
				if (_ia[j]) mf++;

			if (mf == 0)
			{
				throw new System.Exception("lfit: no parameters to be fitted");
			}

			double[,] beta = new double[mf, mf];
			double[,] da = new double[mf, 1];

			for (i = 0; i < _dataPointsCount; i++)
			{
				afunc = Function(_x[i]);
				ym = _y[i];
				// Contributions of held parameters are removed from y before fitting.
				if (mf < _functionsCount)
				{
					for (j = 0; j < _functionsCount; j++)
						if (!_ia[j]) ym -= Parameters[j] * afunc[j];
				}

				// Weights are 1/sigma^2. Example: sigma 0.5 weights a point by 4.
				sig2i = 1.0 / SQR(_sig[i]);

				for (j = 0, l = 0; l < _functionsCount; l++)
				{
					if (_ia[l])
					{
						wt = afunc[l] * sig2i;
						// Only the lower triangle is accumulated, and it is mirrored afterwards.
						for (k = 0, m = 0; m <= l; m++)
							if (_ia[m]) beta[j, k++] += wt * afunc[m];
						da[j++, 0] += ym * wt;
					}
				}
			}

			for (j = 1; j < mf; j++)
			{
				for (k = 0; k < j; k++) beta[k, j] = beta[j, k];
			}

			GaussJ(ref beta, ref da);

			for (j = 0, l = 0; l < _functionsCount; l++)
				if (_ia[l]) Parameters[l] = da[j++, 0];

			// Chisq uses all parameters, held ones included.
			Chisq = 0.0;
			for (i = 0; i < _dataPointsCount; i++)
			{
				afunc = Function(_x[i]);
				sum = 0.0;
				for (j = 0; j < _functionsCount; j++) sum += Parameters[j] * afunc[j];
				Chisq += SQR((_y[i] - sum) / _sig[i]);
			}

			for (j = 0; j < mf; j++)
				for (k = 0; k < mf; k++) CoVar[j, k] = beta[j, k];

			// Rows and columns of held parameters are zeroed. The loop below then moves the fitted
			// block from the top-left into the original parameter positions, working backward so
			// no fitted entry is overwritten.
			for (i = mf; i < _functionsCount; i++)
				for (j = 0; j < i + 1; j++) CoVar[i, j] = CoVar[j, i] = 0.0;

			k = mf - 1;

			for (j = (_functionsCount - 1); j >= 0; j--)
			{
				if (_ia[j])
				{
					for (i = 0; i < _functionsCount; i++) SWAP(ref CoVar[i, k], ref CoVar[i, j]);
					for (i = 0; i < _functionsCount; i++) SWAP(ref CoVar[k, i], ref CoVar[j, i]);
					k--;
				}
			}
		}
		
		public bool AreValuesValid()
		{
			// Only NaN and infinities are rejected, in x, y and sigma.
			foreach (var x in _x)
			{
				if (double.IsNaN(x) || double.IsInfinity(x))
				{
					return false;
				}
			}
			foreach (var x in _y)
			{
				if (double.IsNaN(x) || double.IsInfinity(x))
				{
					return false;
				}
			}
			foreach (var x in _sig)
			{
				if (double.IsNaN(x) || double.IsInfinity(x))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The returned length defines the parameter count.
		/// </summary>
		public delegate double[] Funcs(double xValue);
	}
}
