using System;

namespace Calsaria.Support.Maths
{
	/// <summary>
	/// endpoint class
	/// </summary>
	public class CEndPoint
	{
		/// <summary>
		/// the slope of the endpoint
		/// </summary>
		double m_dEndPoint_PhiX;

		/// <summary>
		/// the slope of the endpoint
		/// </summary>
		double m_dEndPoint_PhiY;

		int m_nXYZSize;

		double [ ] m_dEndPointCoeff = new double [3];

		/// <summary>
		/// Coefficients give the plane z = a + b*y - c*x, the form solved for in the point
		/// constructor.
		/// </summary>
		public CEndPoint ( double dblCoeffA, double dblCoeffB, double dblCoeffC )
		{
			m_dEndPointCoeff [0] = dblCoeffA;

			m_dEndPointCoeff [1] = dblCoeffB;

			m_dEndPointCoeff [2] = dblCoeffC;
		}

		public CEndPoint ( double [ ] pX, double [ ] pY, double [ ] pZ )
		{


			double [ ] px;

			double [ ] py;

			double [ ] pz;

			// The arrays are not checked for null or empty; an empty set makes GetCornerPoints
			// keep its default vectors.
			m_nXYZSize = pX.Length;

			var matrix_Polynom = new CMatrix ( 3, 3 );
			var vector_Result = new CMatrix ( 3, 1 );

			if ( GetCornerPoints ( pX, pY, pZ, out px, out py, out pz ) )
			{
				// special case: find 3 points (a=0): b*x+c*z=a
				if ( double.IsNaN ( px [2] ) )
				{
					var PolangleXY = Math.Atan2 ( py [1] - py [0], px [1] - px [0] );

					var V = new CVector ( px [1] - px [0], py [1] - py [0], pz [1] - pz [0] );

					// Rotating by the edge's XY angle lines the edge up with X, so Atan2(Z, X)
					// gives its inclination.
					V.Roll ( -PolangleXY );

					var PolangleXZ = Math.Atan2 ( V.Z, V.X );

					m_dEndPointCoeff [1] = Math.Sin ( PolangleXY ) * PolangleXZ;

					m_dEndPointCoeff [2] = -Math.Cos ( PolangleXY ) * PolangleXZ;

					m_dEndPointCoeff [0] = pz [0] - ( m_dEndPointCoeff [1] * py [0] ) + (m_dEndPointCoeff [2] * px [0]);
				}
				else
				{
					for ( int i = 0; i < 3; i++ )
					{
						// Coefficients stay NaN if the matrix cannot be inverted, e.g. for three
						// collinear corners.
						m_dEndPointCoeff [i] = double.NaN;

						matrix_Polynom.Set ( i, 0, 1.0 );

						matrix_Polynom.Set ( i, 1, py [i] );

						// Negated x matches the -c*x term of the plane form, so c has the opposite
						// sign to the slope along x.
						matrix_Polynom.Set ( i, 2, -px [i] );

						vector_Result.Set ( i, 0, pz [i] );
					}

					if ( matrix_Polynom.InverseTP () )
					{
						CMatrix coeff = matrix_Polynom.Mul ( vector_Result );

						for ( int i = 0; i < 3; i++ )
						{
							m_dEndPointCoeff [i] = coeff.Get ( i, 0 );
						}
					}
				}

				// These fields are set only after a successful corner search; the Get methods
				// recompute from the coefficients instead.
				m_dEndPoint_PhiX = Math.Atan ( m_dEndPointCoeff [1] );

				m_dEndPoint_PhiY = Math.Atan ( m_dEndPointCoeff [2] );
			}

		}

		/// <summary>
		/// this method gets the corner points of the magnet
		/// </summary>
		/// <param name="x"> array ( length = 3 ) </param>
		/// <param name="y"> array ( length = 3 ) </param>
		/// <param name="z"> array ( length = 3 ) (magnet height)</param>
		/// <param name="px"> array ( length = 3 ) </param>
		/// <param name="py"> array ( length = 3 ) </param>
		/// <param name="pz"> array ( length = 3 ) </param>
		/// <returns>false if points cant not be found</returns>
		private bool GetCornerPoints ( double [ ] x, double [ ] y, double [ ] z, out double [ ] px, out double [ ] py, out double [ ] pz )
		{
			bool bSuccess = false;

			px = new double [3];
			py = new double [3];
			pz = new double [3];

			// important: if there are less than 3 valid endpoints, these have to be marked using pX[2]=NaN !!!
			px [0] = double.NaN;
			py [0] = double.NaN;
			pz [0] = double.NaN;
			px [1] = double.NaN;
			py [1] = double.NaN;
			pz [1] = double.NaN;
			px [2] = double.NaN;
			py [2] = double.NaN;
			pz [2] = double.NaN;

			// Arrays of unequal length fail at once, leaving all outputs NaN and the result false.
			if ( x.Length == y.Length && x.Length == z.Length )
			{
				// find boundings of measurement points
				double dMinX = double.MaxValue;

				double dMaxX = double.MinValue;

				double dMinY = double.MaxValue;

				double dMaxY = double.MinValue;

				double dMinZ = double.MaxValue;

				double dMaxZ = double.MinValue;

				var P1 = new CVector ( );

				var P2 = new CVector ( );

				var P3 = new CVector ( );

				var P4 = new CVector ( );

				// Distance to the corners
				double dMin1 = double.MaxValue;

				double dMin2 = double.MaxValue;

				double dMin3 = double.MaxValue;

				double dMin4 = double.MaxValue;

				for ( int i = 0; i < x.Length; i++ )
				{
					dMinX = x [i] < dMinX ? x [i] : dMinX;

					dMaxX = x [i] > dMaxX ? x [i] : dMaxX;

					dMinY = y [i] < dMinY ? y [i] : dMinY;

					dMaxY = y [i] > dMaxY ? y [i] : dMaxY;

					dMinZ = z [i] < dMinZ ? z [i] : dMinZ;

					dMaxZ = z [i] > dMaxZ ? z [i] : dMaxZ;
				}

				for ( int i = 0; i < x.Length; i++ )
				{
					// Each distance is measured to a corner of the bounding box at minimum z: d1
					// to (minX, maxY), d2 to (minX, minY), d3 to (maxX, minY), d4 to (maxX, maxY).
					double d1 = ((x [i] - dMinX) * (x [i] - dMinX)) + ((y [i] - dMaxY) * (y [i] - dMaxY)) + ((z [i] - dMinZ) * (z [i] - dMinZ));

					double d2 = ((x [i] - dMinX) * (x [i] - dMinX)) + ((y [i] - dMinY) * (y [i] - dMinY)) + ((z [i] - dMinZ) * (z [i] - dMinZ));

					double d3 = ((x [i] - dMaxX) * (x [i] - dMaxX)) + ((y [i] - dMinY) * (y [i] - dMinY)) + ((z [i] - dMinZ) * (z [i] - dMinZ));

					double d4 = ((x [i] - dMaxX) * (x [i] - dMaxX)) + ((y [i] - dMaxY) * (y [i] - dMaxY)) + ((z [i] - dMinZ) * (z [i] - dMinZ));

					// Strict comparison keeps the first point on ties, so one point can be nearest
					// to several corners.
					if ( d1 < dMin1 )
					{
						P1.X = x [i];

						P1.Y = y [i];

						P1.Z = z [i];

						dMin1 = d1;
					}

					if ( d2 < dMin2 )
					{
						P2.X = x [i];

						P2.Y = y [i];

						P2.Z = z [i];

						dMin2 = d2;
					}

					if ( d3 < dMin3 )
					{
						P3.X = x [i];

						P3.Y = y [i];

						P3.Z = z [i];

						dMin3 = d3;
					}

					if ( d4 < dMin4 )
					{
						P4.X = x [i];

						P4.Y = y [i];

						P4.Z = z [i];

						dMin4 = d4;
					}
				}

				// Z is dropped so the cross products below test orientation in the XY plane only.
				var A = new CVector ( P1.X, P1.Y, 0 );

				var B = new CVector ( P2.X, P2.Y, 0 );

				var C = new CVector ( P3.X, P3.Y, 0 );

				var D = new CVector ( P4.X, P4.Y, 0 );

				// check if ABCD is positive
				if ( ((C - B) ^ (A - B)).Z > 0 )
				{
					px [0] = P1.X;

					py [0] = P1.Y;

					pz [0] = P1.Z;

					px [1] = P2.X;

					py [1] = P2.Y;

					pz [1] = P2.Z;

					px [2] = P3.X;

					py [2] = P3.Y;

					pz [2] = P3.Z;

					bSuccess = true;
				}
				else if ( ((C - D) ^ (A - D)).Z > 0 )
				{
					//position mixed up
					px [0] = P1.X;

					py [0] = P1.Y;

					pz [0] = P1.Z;

					px [1] = P4.X;

					py [1] = P4.Y;

					pz [1] = P4.Z;

					px [2] = P3.X;

					py [2] = P3.Y;

					pz [2] = P3.Z;

					bSuccess = true;
				}
				else // there are only 3 points on the magnet + non exactly positions
				{
					// When A and D coincide, or A and B, only two distinct sides remain, so the
					// lower point of each pair is kept and the third slot stays NaN.
					if ( A == D )
					{
						px [0] = P2.Z < P3.Z ? P2.X : P3.X;

						py [0] = P2.Z < P3.Z ? P2.Y : P3.Y;

						pz [0] = P2.Z < P3.Z ? P2.Z : P3.Z;

						px [1] = P1.Z < P4.Z ? P1.X : P4.X;

						py [1] = P1.Z < P4.Z ? P1.Y : P4.Y;

						pz [1] = P1.Z < P4.Z ? P1.Z : P4.Z;

						bSuccess = true;
					}
					else if ( A == B )
					{
						px [0] = P1.Z < P2.Z ? P1.X : P2.X;

						py [0] = P1.Z < P2.Z ? P1.Y : P2.Y;

						pz [0] = P1.Z < P2.Z ? P1.Z : P2.Z;

						px [1] = P4.Z < P3.Z ? P4.X : P3.X;

						py [1] = P4.Z < P3.Z ? P4.Y : P3.Y;

						pz [1] = P4.Z < P3.Z ? P4.Z : P3.Z;

						bSuccess = true;
					}
				}
			}
			return bSuccess;
		}

		/// <summary>
		/// returns the base point of the endpoint
		/// </summary>
		public double Get_Coeff_a ( )
		{
			return (m_dEndPointCoeff [0]);
		}

		/// <summary>
		/// returns the coefficient b of the endpoint
		/// </summary>
		public double Get_Coeff_b ( )
		{
			return (m_dEndPointCoeff [1]);
		}

		/// <summary>
		/// returns the coefficient c of the endpoint
		/// </summary>
		public double Get_Coeff_c ( )
		{
			return (m_dEndPointCoeff [2]);
		}

		/// <summary>
		/// returns the slope of the endpoint
		/// </summary>
		public double GetEndPointPhiX ( )
		{
			// NaN is passed through explicitly so callers can test for a failed fit.
			if ( double.IsNaN ( m_dEndPointCoeff [1] ) )
			{
				return (double.NaN);
			}
			return (Math.Atan ( m_dEndPointCoeff [1] ));

		}

		/// <summary>
		/// returns the slope of the endpoint
		/// </summary>
		public double GetEndPointPhiY ( )
		{

			if ( double.IsNaN ( m_dEndPointCoeff [2] ) )
			{
				return (double.NaN);
			}
			return (Math.Atan ( m_dEndPointCoeff [2] ));

		}
	}
}
