/*
 * Stores a dense matrix as an array of row arrays, elem[row][col], and provides the operations the
 * regression code uses: element access, two in-place inversions and a product. Inverse performs
 * Gauss-Jordan elimination with row pivoting on the augmented matrix [A | I] for any square size.
 * InverseTP applies the closed-form adjugate over the determinant and accepts only 3×3. Both
 * return false and leave elem as it was when the matrix is not square or counts as singular.
 * CLinearRegression calls InverseTP and then Mul to solve its normal equations.
 */
using System;

namespace Calsaria.Support.Maths
{
    class CMatrix
    {
        private double[][] elem;
        private int _row, _col;
        //double[x][y]   x-->RowNo, y-->ColNo

        private int row() { return _row; }
        /// <summary>
        /// row() and col() let Mul read the size of the other matrix.
        /// </summary>
        private int col() { return _col; }

        /// <summary>
        /// Every entry starts at 0.0, because new double[] is zero-filled.
        /// </summary>
        public CMatrix(int row, int col)
        {
            _row = row;
            _col = col;
            elem = new double[row][];
            for (int i = 0; i < row; i++)
            {
                elem[i] = new double[col];
            }
        }
        public double Get(int row, int col)
        {
            return elem[row][col];
        }
        public void Set(int row, int col, double val)
        {
            elem[row][col] = val;
        }

        /// <summary>
        /// Copies one row into a new 1×_col matrix.
        /// </summary>
        private CMatrix GetRow(int row)
        {
            CMatrix mat = new CMatrix(1, _col);

            for (int i = 0; i < _col; i++)
            {
                mat.Set(0, i, elem[row][i]);
            }
            return mat;
        }

        private CMatrix GetColumn(int col)
        {
            CMatrix mat = new CMatrix(1, _row);

            for (int i = 0; i < _col; i++)
            {
                mat.Set(0, i, elem[i][col]);
            }
            return mat;
        }
        private CMatrix Transpose()
        {
            CMatrix At = new CMatrix(_col, _row);
            for (int i = 0; i < _row; i++)
            {
                for (int j = 0; j < _col; j++)
                    At.Set(i, j, elem[j][i]);
            }
            return At;
        }

        private CMatrix Add(CMatrix A)
        {
            CMatrix Add = new CMatrix(_col,_row);
            for (int i = 0; i < _row; i++)
            {
                for (int j = 0; j < _col; j++)
                    Add.Set(i, j, (this.Get(i, j) + A.Get(i, j)));
            }
            return Add;
        }

        /// <summary>
        /// Example: [[2,0],[0,4]] becomes [[0.5,0],[0,0.25]]. An all-zero matrix has dMaxAbs 0, so
        /// its first pivot of 0 is ≤ 0 and is reported as singular.
        /// </summary>
        public bool Inverse()
        {
            int i, j, k;
            int p = -1;
            bool zeroErr = false;
            double t, v;
            bool fMaxUse = true;

            int n = _row;


            if (_row != _col)
                return false;

            CMatrix a = new CMatrix(_row, 2 * _col);
            double dMaxAbs = 0.0;

            for (i = 0; i < _col; i++)
            {
                for (j = 0; j < _row; j++)
                {
                    a.Set(i, j, elem[i][j]);
                    dMaxAbs = System.Math.Max(dMaxAbs, System.Math.Abs(elem[i][j]));
                }
            }

            for (i = 0; i < n; i++)
                for (j = 0; j < n; j++)
                {
                    a.Set(i, (n + j), 0.0);
                    if (i == j)
                        a.Set(i, (n + j), 1.0);
                }
            // fMaxUse is always true, so each step searches rows k..n−1 for the largest magnitude
            // in column k.
            k = 0;
            do
            {
                v = System.Math.Abs(a.Get(k, k));
                if (fMaxUse)
                {
                    p = k;
                    for (i = k + 1; i < n; i++)
                        if (System.Math.Abs(a.Get(i, k)) > v)
                        {
                            v = System.Math.Abs(a.Get(i, k));
                            p = i;
                        }
                }

                // A pivot that is only rounding noise against the largest entry counts as
                // singular, so scaling the matrix does not change the outcome.
                zeroErr = (v <= 1e-12 * dMaxAbs);
                if (zeroErr)
                {
                    break;
                }
                if (fMaxUse)
                {
                    // Columns left of k are already zero in both rows k and p, so the swap can
                    // start at column k.
                    if (p != k)
                        for (j = k; j < 2 * n; j++)
                        {
                            Double s = a.Get(k, j);
                            a.Set(k, j, a.Get(p, j));
                            a.Set(p, j, s);
                        }
                }
                // Scales the pivot row so its pivot becomes 1. Multiples of it are then subtracted
                // from every other row, which clears column k above and below the pivot.
                t = a.Get(k, k);
                for (j = k; j < 2 * n; j++)
                    a.Set(k, j, (a.Get(k, j) / t));
                for (i = 0; i < n; i++)
                {
                    if (i != k)
                    {
                        t = (-1.0) * a.Get(i, k);
                        for (j = k; j < 2 * n; j++)
                        {
                            Double s = (a.Get(i, j));
                            s = s + (t * (a.Get(k, j)));
                            a.Set(i, j, s);
                        }
                    }
                }

                k++;

            }

            while (k < n);

            // On a singular pivot, the loop has broken off before elem was written, so the matrix
            // keeps its values.
            if (zeroErr)
            {
                return false;
            }

            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    elem[i][j] = a.Get(i, (n + j));
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the adjugate, where each entry is a 2×2 cofactor in transposed position, and
        /// divides it by the determinant. Example: diag(2,3,4) has d = 24 and A[0][0] = 3·4 = 12,
        /// giving 0.5. Only an exactly zero determinant is rejected. Square matrices of any other
        /// size return false.
        /// </summary>
        public bool InverseTP()
        {
            int n = 3;
            bool g = false;

            if (_row != _col)
                return g;

            double d = GetDeterminante();

            if (_col == n && d != 0)
            {
                double[][] A = new double[n][];

                for (int i = 0; i < n; i++)
                {
                    A[i] = new double[n];
                }

                A[0][0] = elem[1][1] * elem[2][2] - (elem[2][1] * elem[1][2]);
                A[0][1] = elem[2][1] * elem[0][2] - (elem[0][1] * elem[2][2]);
                A[0][2] = elem[0][1] * elem[1][2] - (elem[1][1] * elem[0][2]);

                A[1][0] = elem[2][0] * elem[1][2] - (elem[1][0] * elem[2][2]); 
                A[1][1] = elem[0][0] * elem[2][2] - (elem[2][0] * elem[0][2]);
                A[1][2] = elem[0][2] * elem[1][0] - (elem[0][0] * elem[1][2]);

                A[2][0] = elem[1][0] * elem[2][1] - (elem[2][0] * elem[1][1]);
                A[2][1] = elem[2][0] * elem[0][1] - (elem[0][0] * elem[2][1]);
                A[2][2] = elem[0][0] * elem[1][1] - (elem[1][0] * elem[0][1]);

                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                        elem[i][j] = A[i][j] / d;
                }

                g = true;
            }
            return g;
        }

        /// <summary>
        /// Rule of Sarrus for the 3×3 case. Any other column count returns 0, which InverseTP
        /// treats as singular.
        /// </summary>
        private double GetDeterminante()
        { 
            double d = 0;
            if (_col == 3)
            {
                 d = elem[0][0] * elem[1][1] * elem[2][2];
                 d = d + (elem[1][0] * elem[2][1] * elem[0][2]);
                 d = d + (elem[2][0] * elem[0][1] * elem[1][2]);
                 d = d - (elem[1][0] * elem[0][1] * elem[2][2]);
                 d = d - (elem[0][0] * elem[2][1] * elem[1][2]);
                 d = d - (elem[2][0] * elem[1][1] * elem[0][2]);
            }
            return d;
        }
        
        /// <summary>
        /// When the inner sizes differ, returns a zero matrix of size _row × A.col(). Otherwise
        /// only the first column of a 3-row product is computed, with the indices fixed at 3. Each
        /// result is also written into column 0 of this matrix.
        /// </summary>
        public CMatrix Mul(CMatrix A)
        { 
            double v = 0;

            CMatrix MulAB = new CMatrix(_row, A.col());
            for (int i = 0; i < _row; i++)
            {
                for (int j = 0; j < A.col(); j++)
                    MulAB.Set(i, j, 0.0);
            }

            if (_col != A.row())
                return MulAB;

             v = elem[0][0] * A.Get(0, 0) + elem[0][1] * A.Get(1, 0) + elem[0][2] * A.Get(2,0);
             elem[0][0] = v;

             MulAB.Set(0, 0, v);
             v = 0;

             v = elem[1][0] * A.Get(0, 0) + elem[1][1] * A.Get(1, 0) + elem[1][2] * A.Get(2, 0);
             elem[1][0] = v;

             MulAB.Set(1, 0, v);
             v = 0;

             v = elem[2][0] * A.Get(0, 0) + elem[2][1] * A.Get(1, 0) + elem[2][2] * A.Get(2, 0);
             elem[2][0] = v;

            MulAB.Set(2, 0, v);
            return MulAB;
        }

        private void Output()
        { 
        }
    }
}
