using System.Collections.Generic;
using System.Windows;

namespace Calsaria.Support.Maths
{
	public static class Spline2
	{
		/// <summary>
		/// Pairs x[i] with y[i]; the shorter array decides the count.
		/// </summary>
		public static List<Point> GetPointsListFromArrays(double[] x, double[] y)
		{
			List<Point> points = new List<Point>();
			for (int i = 0; i < x.Length && i < y.Length; i++)
			{
				points.Add(new Point(x[i], y[i]));
			}
			return points;
		}
	}
}
