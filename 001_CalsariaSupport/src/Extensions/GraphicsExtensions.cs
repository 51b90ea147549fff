/*
 * Graphics extensions that draw circles and arcs from a center and a radius by converting them to
 * the bounding square that GDI+ expects.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Calsaria.Support.Extensions
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class GraphicsExtensions
	{
		public static void DrawCircle(this Graphics g, Pen pen,
									  float centerX, float centerY, float radius)
		{
			// Center (10, 10) with radius 5 gives the square at (5, 5) of size 10 by 10.
			g.DrawEllipse(pen, centerX - radius, centerY - radius,
						  radius + radius, radius + radius);
		}

		public static void DrawCircle(this Graphics g, Pen pen, PointF center, float radius)
		{
			DrawCircle(g, pen, center.X, center.Y, radius);
		}

		public static void FillCircle(this Graphics g, Brush brush,
									  float centerX, float centerY, float radius)
		{
			g.FillEllipse(brush, centerX - radius, centerY - radius,
						  radius + radius, radius + radius);
		}

		public static void DrawArc(this Graphics g, Pen pen,
							PointF center, float radius, float startAngle, float sweepAngle)
		{
			// Angles are passed unchanged, in degrees, clockwise from the positive x axis.
			g.DrawArc(pen, center.X - radius, center.Y - radius, 2 * radius, 2 * radius, startAngle, sweepAngle);
		}
    }
}
