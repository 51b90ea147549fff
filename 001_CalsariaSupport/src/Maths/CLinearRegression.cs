/*
 * Fits a plane z = a + b·y − c·x to sampled points and reports its coefficients and the tilt
 * angles atan(c) and atan(b). The four-array constructor solves the 3×3 normal equations through
 * CMatrix. When these are singular or the plane is too steep, it refits with Fitlin over the basis
 * from Line3DToApproximate. The other constructors either take the coefficients directly or fit z
 * against y alone, which leaves c at zero. m_nNoOfSteps is set before any fitting because
 * CalculateRegression reads it as the point count.
 */
using System;

namespace Calsaria.Support.Maths
{
    public class CLinearRegression
    {
        /// <summary>
        /// Number of leading array entries treated as points. CalculateRegression loops over
        /// exactly this many, so every array must be at least this long.
        /// </summary>
        private int m_nNoOfSteps = 0;

        /// <summary>
        /// Intercept and slope of the fitted xy-line. They are set only on the fallback path and
        /// read by Line3DToApproximate.
        /// </summary>
        private double dLineXY_A = 0.0, dLineXY_B = 0.0;

        /// <summary>
        /// Holds a, b and c of z = a + b·y − c·x in that order; the getters below read them.
        /// </summary>
        private double[] m_dRegressionCoeff = new double[3];


        /// <summary>
        /// Basis values at x for the fallback fit: 1, the y on the fitted xy-line, and −x. They are
        /// in the same order as a, b and c.
        /// </summary>
        public double[] Line3DToApproximate(double x)
        {
            //           1,    f,   -x
            double[] y = new double[3];
            y[0] = 1.0;
            y[1] = dLineXY_A + dLineXY_B * x;
            y[2] = -x;
            return y;
        }

        public CLinearRegression(double dblCoeffA, double dblCoeffB, double dblCoeffC)
        {
            m_dRegressionCoeff[0] = dblCoeffA;
            m_dRegressionCoeff[1] = dblCoeffB;
            m_dRegressionCoeff[2] = dblCoeffC;
        }

        /// <summary>
        /// Only a and b come from the Y–Z fit. c stays zero, so Get_phiX returns 0 for this object.
        /// </summary>
        public CLinearRegression(double[] Y, double[] Z, int nNoOfSteps)
        {
            m_nNoOfSteps = nNoOfSteps;

            m_dRegressionCoeff[0] = 0.0;
            m_dRegressionCoeff[1] = 0.0;
            m_dRegressionCoeff[2] = 0.0;

            Fitab dataYZ = new Fitab(Y, Z);

            m_dRegressionCoeff[0] = dataYZ.A;
            m_dRegressionCoeff[1] = dataYZ.B;
        }

        public CLinearRegression(double[] X, double[] Y, double[] Z, int nNoOfSteps)
        {
            m_nNoOfSteps = nNoOfSteps;

            m_dRegressionCoeff[0] = 0.0;
            m_dRegressionCoeff[1] = 0.0;
            m_dRegressionCoeff[2] = 0.0;

            bool bSolved = CalculateRegression(X, Y, Z);
            
            // A singular matrix or a tilt above 1.5 rad (about 86 degrees) means the points lie
            // near a vertical plane, so y is replaced by the xy-line fitted through them.
            if (!bSolved || System.Math.Abs(Get_phiX()) > 1.5 || System.Math.Abs(Get_phiY()) > 1.5)
            {
                Fitab dataFit = new Fitab(X, Y);
                dLineXY_A = dataFit.A;
                dLineXY_B = dataFit.B;

                double[] Weight = new double[nNoOfSteps];
                for (int i = 0; i < nNoOfSteps; i++)
                {
                    Weight[i] = 1.0;
                }
                Fitlin planeFit = new Fitlin(X, Z, Weight, Line3DToApproximate);
                // On the line, 1, y and -x are linearly dependent, so b is held at zero and the
                // plane z = a - c*x through the fitted line is taken.
                planeFit.Hold(1, 0.0);
                planeFit.Fit();
                m_dRegressionCoeff[0] = planeFit.Parameters[0];
                m_dRegressionCoeff[1] = planeFit.Parameters[1];
                m_dRegressionCoeff[2] = planeFit.Parameters[2];
            }
        }

        /// <summary>
        /// Normal equations of the least-squares plane with basis (1, y, -x); m_nNoOfSteps points
        /// are used. Returns false, leaving the coefficients, when the matrix is singular.
        /// </summary>
        private bool CalculateRegression(double[] X, double[] Y, double[] Z)
        {
            double SumF = 0, SumF_Y1 = 0, SumF_X = 0;
            double SumXY1 = 0, SumXY2 = 0;
            double SumY = 0, SumY1 = 0, SumX = 0;
            double SumY1_X1 = 0;
            CMatrix CMatrixF = new CMatrix(3, 1);
            CMatrix CMatrixXY = new CMatrix(3,3);
            CMatrix CMatResult = new CMatrix(3, 1);

            // Accumulates the sums of products of the basis values (1, y, −x) with each other and
            // with z. Example: points (x,y,z) = (0,0,1), (1,0,0) and (0,1,2) fit exactly with a =
            // 1, b = 1 and c = 1, so both tilt getters return atan(1) ≈ 0.785.
            for (int i = 0; i < m_nNoOfSteps; i++)
            {                
                SumF += Z[i];
                SumF_Y1 += Z[i] * Y[i];
                SumF_X += Z[i] * (-X[i]);
                SumXY1 += 1;
                SumY += Y[i];
                SumY1 += -X[i];
                SumXY2 += Y[i] * Y[i];
                SumX += Y[i] * (-X[i]);
                SumY1_X1 += (-X[i]) * (-X[i]);
            }

            CMatrixXY.Set(0, 0, SumXY1);
            CMatrixXY.Set(0, 1, SumY);
            CMatrixXY.Set(0, 2, SumY1);
            CMatrixXY.Set(1, 0, SumY);
            CMatrixXY.Set(1, 1, SumXY2);
            CMatrixXY.Set(1, 2, SumX);
            CMatrixXY.Set(2, 0, SumY1);
            CMatrixXY.Set(2, 1, SumX);
            CMatrixXY.Set(2, 2, SumY1_X1);

            CMatrixF.Set(0, 0, SumF);
            CMatrixF.Set(1, 0, SumF_Y1);
            CMatrixF.Set(2, 0, SumF_X);

            // InverseTP replaces CMatrixXY with its inverse in place. On failure the coefficients
            // keep the zeros written by the constructor.
            if (!CMatrixXY.InverseTP())
                return false;
            // The 3×1 product A⁻¹·F holds a, b and c in order.
            CMatResult = CMatrixXY.Mul(CMatrixF);

            m_dRegressionCoeff[0] = CMatResult.Get(0, 0);
            m_dRegressionCoeff[1] = CMatResult.Get(1, 0);
            m_dRegressionCoeff[2] = CMatResult.Get(2, 0);
            return true;
        }

        /// <summary>
        /// Same value as Get_Coeff_a: the plane's height at x = y = 0.
        /// </summary>
        public double Get_z0()
        {
            return (m_dRegressionCoeff[0]);
        }

        /// <summary>
        /// Tilt in radians from c. The four-array constructor compares it against 1.5.
        /// </summary>
        public double Get_phiX()
        {
            return (System.Math.Atan(m_dRegressionCoeff[2]));
        }

        public double Get_phiY()
        {
            return (System.Math.Atan(m_dRegressionCoeff[1]));
        }

        public double Get_Coeff_a()
        {
            return m_dRegressionCoeff[0];
        }

        public double Get_Coeff_b()
        {
            return m_dRegressionCoeff[1];
        }

        public double Get_Coeff_c()
        {
            return m_dRegressionCoeff[2];
        }
    }
}
