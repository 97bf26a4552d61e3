/*
 * Dense real matrix with 1-based indexing, stored row-major in a list, plus linear solvers.
 * Instance operations write their result into the receiving matrix, which the caller must allocate
 * with the right size; the static get* methods return new matrices instead. gauss and gaussSiedel
 * solve A·x = B for column vectors, and Inv inverts by bordering. Inv2 and det go through 0-based
 * jagged arrays and an LU decomposition with partial pivoting, which MatrixDecompose, Helper and
 * MatrixInverse share.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

namespace selbeZa
{
    public class Matrix
    {
        int C;
        int R;
        /// <summary>
        /// Entry (i, j) sits at j-1+(i-1)*C; in a 3-column matrix, (2, 3) is index 5.
        /// </summary>
        private List<double> data;

        public Matrix(int R, int C)
        {
            this.R = R;
            this.C = C;
            data = new List<double>(R * C);
            for (int i = 1; i <= R * C; i++)
                data.Add(0);
        }

        public Matrix(int R, int C, double initvalue)
        {
            this.R = R;
            this.C = C;
            data = new List<double>(R * C);
            for (int i = 1; i <= R * C; i++)
                data.Add(initvalue);
        }

        public void clear()
        {
            for (int i = 1; i <= R * C; i++)
                data[i - 1] = 0;
        }

        public int getR()
        {
            return R;
        }
        public int getC()
        {
            return C;
        }

        /// <summary>
        /// Indices run 1..R and 1..C; only the flat index is checked by the list, so a column
        /// beyond C reaches into the next row.
        /// </summary>
        public void set(int i, int j, double value)
        {
            data[j - 1 + (i - 1) * C] = value;
        }

        public double get(int i, int j)
        {
            return data[j - 1 + (i - 1) * C];
        }

        /// <summary>
        /// Loops over this matrix's size, so A must be at least as large.
        /// </summary>
        public void copy(Matrix A)
        {
            for (int i = 1; i <= getR(); i++)
                for (int j = 1; j <= getC(); j++)
                    set(i, j, A.get(i, j));
        }

        /// <summary>
        /// Stores A·B in this matrix and returns false on mismatched sizes. The receiver must be
        /// distinct from A and B, since its entries are overwritten while products are still being
        /// summed.
        /// </summary>
        public bool mult(Matrix A, Matrix B)
        {
            if (A.getC() != B.getR() || getR() != A.getR() || getC() != B.getC()) return false;
            double vm1;
            double vm2;
            int i;
            int j;
            for (i = 1; i <= getR(); i++)
            {
                for (j = 1; j <= getC(); j++)
                {
                    double vsum = 0;
                    for (int k = 1; k <= A.getC(); k++)
                    {
                        vm1 = A.get(i, k);
                        vm2 = B.get(k, j);
                        vsum += vm1 * vm2;
                    }
                    set(i, j, vsum);
                }
            }            
            return true;
        }

        public void prod(double value)
        {
            for (int i = 1; i <= getR(); i++)
            {
                for (int j = 1; j <= getC(); j++)
                {
                    double val = get(i, j);
                    set(i, j, val * value);
                }
            }
        }

        /// <summary>
        /// Element-wise over A's size with no size check, so B and this must be at least that
        /// large; each entry is read before it is written, so this may be A or B.
        /// </summary>
        public void add(Matrix A, Matrix B)
        {
            for (int i = 1; i <= A.getR(); i++)
            {
                for (int j = 1; j <= A.getC(); j++)
                    set(i, j, A.get(i, j) + B.get(i, j));
            }
        }

        public void sub(Matrix A, Matrix B)
        {
            for (int i = 1; i <= A.getR(); i++)
            {
                for (int j = 1; j <= A.getC(); j++)
                    set(i, j, A.get(i, j) - B.get(i, j));
            }
        }

        /// <summary>
        /// Solves A·x = B by elimination with partial pivoting on an augmented n×(n+1) copy, then
        /// back substitution into this n×1 matrix. A and B are left unchanged. A zero pivot isn't
        /// detected and gives infinite or NaN results rather than false.
        /// </summary>
        public bool gauss(Matrix A, Matrix B)
        {
            int n = A.getR();
            double num;
            if (A.getR() != A.getC()) return false;
            if (getR() != A.getR() || getC() != 1) return false;
            if (B.getR() != A.getR() || B.getC() != 1) return false;
            double big, val, dummy;
            int i;
            int j;
            int r, k;
            Matrix AA = new Matrix(n, n + 1, 0);
            for (i = 1; i <= n; i++)
                for (j = 1; j <= n; j++)
                    AA.set(i, j, A.get(i, j));
            for (i = 1; i <= n; i++)
                AA.set(i, n + 1, B.get(i, 1));

            for (k = 1; k <= n - 1; k++)
            {
                // The row with the largest absolute value in column k becomes the pivot row, which
                // limits the growth of rounding errors.
                r = k;
                big = Math.Abs(AA.get(k, k));
                for (i = k + 1; i <= n; i++)
                {
                    dummy = Math.Abs(AA.get(i, k));
                    if (dummy > big)
                    {
                        big = dummy;
                        r = i;
                    }
                }
                if (r - k != 0)
                {
                    for (j = k; j <= n + 1; j++)
                    {
                        val = AA.get(r, j);
                        AA.set(r, j, AA.get(k, j));
                        AA.set(k,j, val);
                    }
                }
                // Subtracts the multiple of the pivot row that cancels column k; the multipliers
                // aren't kept, and the column below the pivot is then set to zero.
                for (i = k + 1; i <= n; i++)
                {
                    val = AA.get(i, k) / AA.get(k, k);
                    for (j = k + 1; j <= n + 1; j++)
                        AA.set(i, j, AA.get(i, j) - val * AA.get(k, j));
                }
                for (i = k + 1; i <= n; i++)
                    AA.set(i, k, 0);
            }
            set(n, 1, AA.get(n, n + 1) / AA.get(n, n));

            // i runs from n-1 down to 1, and each unknown uses the ones already solved below it.
            for (k = 1; k <= n-1; k++)
            {
                num = 0;
                i = n - k;
                for (j = i + 1; j <= n; j++)
                    num += AA.get(i, j) * get(j, 1);
                set(i,1,(AA.get(i, n + 1) - num) / AA.get(i, i));
            }
            return true;
        }

        /// <summary>
        /// Gauss–Seidel iteration that starts from this matrix's current contents as the initial
        /// guess and updates them in place; each new x(i) is used at once by later rows. Returns
        /// true once the largest change in a sweep is below 1e-6, or false after 200 sweeps,
        /// leaving the last iterate. Convergence is assured for, e.g., strictly diagonally dominant
        /// A.
        /// </summary>
        public bool gaussSiedel(Matrix A, Matrix B)
        {
            int n = A.getR();
            if (A.getR() != A.getC()) return false;
            if (getR() != A.getR() || getC() != 1) return false;
            if (B.getR() != A.getR() || B.getC() != 1) return false;
            double eps, x;
            int i, j, k, l;
            for (k = 1; k <= 200; k++)
            {
                eps = 0;
                for (i = 1; i <= n; i++)
                {
                    x = 0;
                    if (i > 1)
                    {
                        l = i - 1;
                        for (j = 1; j <= l; j++)
                            x += (A.get(i, j)) * get(j, 1);
                    }
                    for (j = i + 1; j <= n; j++)
                        x += (A.get(i, j)) * get(j, 1);
                    x = (B.get(i, 1) - x) / A.get(i, i);
                    // eps ends each sweep as the largest absolute change of any unknown.
                    if (Math.Abs(x - get(i, 1)) <= eps) { }
                    else eps = Math.Abs(x - get(i, 1));
                    set(i, 1, x);
                }
                if (eps < 0.000001) return true;
            }
            return false;
        }

        /// <summary>
        /// Inverts A into this matrix by bordering: after step L, the leading L×L block holds the
        /// inverse of A's leading L×L block, and each step extends it by one row and column. Every
        /// leading principal minor must be non-zero; a zero Schur complement throws, while a zero
        /// A(1,1) yields infinity at the first step. S and T are indexed 1..L, at most R-1, so
        /// index 0 is unused.
        /// </summary>
        public bool Inv(Matrix A)
        {
            int J, I, L, L1;
            double AL;
            double[] S = new double[getR()];
            double[] T = new double[getR()];

            if (getR() != getC() || A.getR() != A.getC()) return false; 
            copy(A);
            set(1, 1, 1 / get(1, 1));
            for (L = 1; L <= getR() - 1; L++)
            {
                L1 = L + 1;
                for (I = 1; I <= L; I++)
                {
                    // S is the current block inverse times the new column of A, read before that
                    // column is overwritten.
                    S[I] = 0;
                    for (J = 1; J <= L; J++)
                        S[I] = S[I] + get(I, J) * get(J, L1);
                }
                AL = 0;
                for (I = 1; I <= L; I++)
                    AL = AL + get(L1, I) * S[I];
                // AL is the Schur complement a(L1,L1) − row·S. For [[2,1],[1,3]]: AL = 3 − 0.5 =
                // 2.5, giving 0.4, then −0.2 twice, and finally 0.6 in (1,1), the exact inverse.
                AL = -AL + get(L1, L1);

                if (AL == 0) throw new Exception("Err_NaN: in calcolo matrice inversa");
                set(L1, L1, 1 / AL);
                // The new column is −S/AL; T below is the new row of A times the old block
                // inverse, giving the new row −T/AL.
                for (I = 1; I <= L; I++)
                    set(I, L1, -S[I] * get(L1, L1));
                for (J = 1; J <= L; J++)
                {
                    T[J] = 0;
                    for (I = 1; I <= L; I++)
                        T[J] = T[J] + get(L1, I) * get(I, J);
                }
                for (J = 1; J <= L; J++)
                    set(L1, J, -T[J] * get(L1, L1));
                // Reading (L1, J) picks up the new row −T/AL, so the block becomes the old inverse
                // plus S·T/AL.
                for (I = 1; I <= L; I++)
                    for (J = 1; J <= L; J++)
                        set(I, J, get(I, J) - S[I] * get(L1, J));
            }
            return true;
        }

        public static Matrix getTrasp(Matrix A)
        {
            Matrix B = new Matrix(A.C, A.R);
            for (int i = 1; i <= A.R; i++)
                for (int j = 1; j <= A.C; j++)
                    B.set(j, i, A.get(i, j));
            return B;
        }

        /// <summary>
        /// A's column count must equal B's row count; no check is made here.
        /// </summary>
        public static Matrix getMult(Matrix A, Matrix B)
        {
            Matrix ret = new Matrix(A.R, B.C);
            for (int i = 1; i <= ret.getR(); i++)
            {
                for (int j = 1; j <= ret.getC(); j++)
                {
                    double sum = 0;
                    for (int k = 1; k <= A.getC(); k++)
                    {
                        double mA = A.get(i, k);
                        double mB = B.get(k, j);
                        sum += mA * mB;
                    }
                    ret.set(i, j, sum);
                }
            }
            return ret;
        }

        /// <summary>
        /// The result takes A's size, so B must be at least as large.
        /// </summary>
        public static Matrix getSub(Matrix A, Matrix B)
        {
            Matrix ret = new Matrix(A.R, A.C);
            for (int i = 1; i <= A.getR(); i++)
            {
                for (int j = 1; j <= A.getC(); j++)
                    ret.set(i, j, A.get(i, j) - B.get(i, j));
            }
            return ret;
        }

        public static Matrix getSum(Matrix A, Matrix B)
        {
            Matrix ret = new Matrix(A.R, A.C);
            for (int i = 1; i <= A.getR(); i++)
            {
                for (int j = 1; j <= A.getC(); j++)
                    ret.set(i, j, A.get(i, j) + B.get(i, j));
            }
            return ret;
        }

        public void WriteLine(TextWriter sw)
        {
            sw.WriteLine("Matrice :[" + R.ToString() + "x" + C.ToString() + "]");
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                    sw.Write(get(i, j).ToString() + " ");
                    if (j == C) sw.WriteLine();
                }
            }
        }

        public override string ToString()
        {
            return ToString(""); ;
        }
        /// <summary>
        /// Writes the header "Matrice Name:[RxC]", then one line per row with each value followed
        /// by a space.
        /// </summary>
        public string ToString(string Name)
        {
            StringBuilder sw = new StringBuilder();
            sw.AppendLine("Matrice " + Name + ":[" + R.ToString() + "x" + C.ToString() + "]");
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                    sw.Append(get(i, j).ToString() + " ");
                    if (j == C) sw.AppendLine();
                }
            }
            return sw.ToString();
        }
        /// <summary>
        /// 0-based jagged copy used by the LU-based routines; setMatrix does the reverse and needs
        /// m to be at least R×C.
        /// </summary>
        public double[][] getMatrix()
        {
            double[][] ret = MatrixCreate(R, C);
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                    ret[i - 1][j - 1] = get(i, j);
            }
            return ret;
        }
        public void setMatrix(double[][] m)
        {
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                    set(i, j, m[i - 1][j - 1]);
            }
        }

        /// <summary>
        /// Determinant via LU: the sign of the row permutation times the product of U's diagonal.
        /// </summary>
        public double det()
        {
            double[][] ma = getMatrix();
            return MatrixDeterminant(ma);
        }

        /// <summary>
        /// Writes "[", then one line per row with the values ending in "; ", then "]", overwriting
        /// the file.
        /// </summary>
        public void saveM(string filename)
        {
            StreamWriter sw = new StreamWriter(filename, false);
            sw.WriteLine("[");
            for (int i = 1; i <= R; i++)
            {
                for (int j = 1; j <= C; j++)
                {
                    sw.Write(" " + get(i, j).ToString() + " ");
                }
                sw.WriteLine("; ");
            }
            sw.WriteLine("]");
            sw.Close();
        }

        /// <summary>
        /// Inverts A into this matrix, which must have the same size, via LU. Returns false when
        /// |det(A)| &lt; 1e-5, an absolute threshold independent of the scale of A's entries.
        /// </summary>
        public bool Inv2(Matrix A)
        {
            double[][] mat = A.getMatrix();
            double det = MatrixDeterminant(mat);
            if (Math.Abs(det) < 0.00001) return false;
            double[][] imat = MatrixInverse(mat);
            setMatrix(imat);
            return true;
        }

        /// <summary>
        /// Solves LU·x = P·e_i for each unit vector to get column i of the inverse; the initial
        /// copy into result is fully overwritten.
        /// </summary>
        static double[][] MatrixInverse(double[][] matrix)
        {
            int n = matrix.Length;
            double[][] result = MatrixCreate(n, n);
            for (int i = 0; i < n; ++i)
                for (int j = 0; j < n; ++j)
                    result[i][j] = matrix[i][j];

            double[][] lum;
            int[] perm;

            MatrixDecompose(matrix, out lum, out perm);
            double[] b = new double[n];
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    // b is the i-th unit vector with its rows permuted as in the decomposition:
                    // b[j] = 1 where row j came from original row i.
                    if (i == perm[j])
                        b[j] = 1.0;
                    else
                        b[j] = 0.0;
                }

                double[] x = Helper(lum, b);
                for (int j = 0; j < n; ++j)
                    result[j][i] = x[j];
            }
            return result;


        } // MatrixInverse

        /// <summary>
        /// Doolittle LU decomposition with partial pivoting on a copy of m. Below the diagonal, lum
        /// holds L's multipliers (unit diagonal implied); on and above it, U. perm[j] is the
        /// original row now at j. The return value is +1 or -1 by the parity of the swaps and
        /// serves as the determinant's sign. A column whose pivot is zero is left uneliminated.
        /// </summary>
        private static int MatrixDecompose(double[][] m,
          out double[][] lum, out int[] perm)
        {
            int toggle = +1;
            int n = m.Length;

            // make a copy of matrix - not necessary, but extra safe
            lum = MatrixCreate(n, n);
            for (int i = 0; i < n; ++i)
                for (int j = 0; j < n; ++j)
                    lum[i][j] = m[i][j];

            perm = new int[n];
            for (int i = 0; i < n; ++i)
                perm[i] = i;

            for (int j = 0; j < n - 1; ++j)
            {
                double max = Math.Abs(lum[j][j]);
                int piv = j;

                for (int i = j + 1; i < n; ++i)
                {
                    double xij = Math.Abs(lum[i][j]);
                    if (xij > max)
                    {
                        max = xij;
                        piv = i;
                    }
                }

                if (piv != j)
                {
                    // Whole rows are swapped, including multipliers already stored, which keeps L
                    // consistent with the permutation.
                    double[] tmp = lum[piv];
                    lum[piv] = lum[j];
                    lum[j] = tmp;

                    int t = perm[piv];
                    perm[piv] = perm[j];
                    perm[j] = t;

                    toggle = -toggle;
                }

                double xjj = lum[j][j];
                if (xjj != 0.0)
                {
                    for (int i = j + 1; i < n; ++i)
                    {
                        double xij = lum[i][j] / xjj;
                        lum[i][j] = xij;
                        for (int k = j + 1; k < n; ++k)
                            lum[i][k] -= xij * lum[j][k];
                    }
                }

            } 

            return toggle;

        } 

        /// <summary>
        /// Forward substitution with L's implied unit diagonal, then back substitution dividing by
        /// U's diagonal; a zero there gives infinity or NaN.
        /// </summary>
        private static double[] Helper(double[][] luMatrix, double[] b) // helper
        {
            int n = luMatrix.Length;
            double[] x = new double[n];
            b.CopyTo(x, 0);

            for (int i = 1; i < n; ++i)
            {
                double sum = x[i];
                for (int j = 0; j < i; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum;
            }


            x[n - 1] /= luMatrix[n - 1][n - 1];
            for (int i = n - 2; i >= 0; --i)
            {
                double sum = x[i];
                for (int j = i + 1; j < n; ++j)
                    sum -= luMatrix[i][j] * x[j];
                x[i] = sum / luMatrix[i][i];
            }
            return x;
        }

        /// <summary>
        /// For [[0,1],[1,0]], one swap makes toggle −1 and both U diagonal entries 1, so the result
        /// is −1.
        /// </summary>
        private static double MatrixDeterminant(double[][] matrix)
        {
            double[][] lum;
            int[] perm;
            int toggle1 = MatrixDecompose(matrix, out lum, out perm);
            double toggle = toggle1;

            double result = toggle;
            for (int i = 0; i < lum.Length; ++i)
                result *= lum[i][i];
            return result;

        }

        static double[][] MatrixCreate(int rows, int cols)
        {
            double[][] result = new double[rows][];
            for (int i = 0; i < rows; ++i)
                result[i] = new double[cols]; // auto init to 0.0
            return result;

        } // MatrixCreate

        /// <summary>
        /// Throws when the inner dimensions differ; an empty matrixA fails on matrixA[0].
        /// </summary>
        static double[][] MatrixProduct(double[][] matrixA,
          double[][] matrixB)
        {
            int aRows = matrixA.Length;
            int aCols = matrixA[0].Length;
            int bRows = matrixB.Length;
            int bCols = matrixB[0].Length;
            if (aCols != bRows)
                throw new Exception("Non-conformable matrices");

            double[][] result = MatrixCreate(aRows, bCols);
            for (int i = 0; i < aRows; ++i) // each row of A
                for (int j = 0; j < bCols; ++j) // each col of B
                    for (int k = 0; k < aCols; ++k)
                        result[i][j] += matrixA[i][k] * matrixB[k][j];

            return result;

        }

        /// <summary>
        /// Splits a combined LU array: ExtractLower puts ones on the diagonal, and ExtractUpper
        /// keeps the diagonal and the part above it.
        /// </summary>
        private static double[][] ExtractLower(double[][] lum)
        {
            int n = lum.Length;
            double[][] result = MatrixCreate(n, n);

            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    if (i == j)
                        result[i][j] = 1.0;
                    else if (i > j)
                        result[i][j] = lum[i][j];
                }
            }
            return result;
        }

        private static double[][] ExtractUpper(double[][] lum)
        {
            int n = lum.Length;
            double[][] result = MatrixCreate(n, n);
            for (int i = 0; i < n; ++i)
            {
                for (int j = 0; j < n; ++j)
                {
                    if (i <= j)
                        result[i][j] = lum[i][j];
                }
            }
            return result;
        } 
      
    }
}
