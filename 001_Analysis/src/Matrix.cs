/*
 * Solves a square linear system by Gaussian elimination with partial pivoting, then back
 * substitution. It works on copies of the inputs and throws ArithmeticException when a pivot
 * column is all zero.
 */
using System;

namespace Analysis
{
    public static class Matrix
    {
        /// <summary>
        /// n元連立一次方程式 c・a = d を部分ピボット選択付きガウスの消去法で解く
        /// </summary>
        /// <param name="n">元数</param>
        /// <param name="c">係数行列（n×n、書き換えない）</param>
        /// <param name="d">右辺ベクトル（書き換えない）</param>
        /// <returns>解ベクトル a</returns>
        public static double[] LinearEquation(int n, double[,] c, double[] d)
        {
            // Both inputs are cloned, so the caller's matrix and vector are never changed; all row
            // operations happen on m and a.
            double[,] m = (double[,])c.Clone();
            double[] a = (double[])d.Clone();
            for (int k = 0; k < n; k++)
            {
                // Picks the row at or below k with the largest absolute value in column k; on a
                // tie the earlier row is kept.
                int p = k;
                for (int i = k + 1; i < n; i++)
                {
                    if (Math.Abs(m[i, k]) > Math.Abs(m[p, k])) p = i;
                }
                if (m[p, k] == 0.0) throw new ArithmeticException("Singular matrix");
                if (p != k)
                {
                    for (int j = k; j < n; j++)
                    {
                        double t = m[k, j]; m[k, j] = m[p, j]; m[p, j] = t;
                    }
                    double s = a[k]; a[k] = a[p]; a[p] = s;
                }
                for (int i = k + 1; i < n; i++)
                {
                    // f makes m[i,k] zero: with m[k,k]=2 and m[i,k]=6, f=3, so three times row k
                    // is taken from row i.
                    double f = m[i, k] / m[k, k];
                    for (int j = k; j < n; j++) m[i, j] -= f * m[k, j];
                    a[i] -= f * a[k];
                }
            }
            // Runs from the last row up, so every a[j] with j>k already holds a solution value
            // when a[k] is computed.
            for (int k = n - 1; k >= 0; k--)
            {
                double s = a[k];
                for (int j = k + 1; j < n; j++) s -= m[k, j] * a[j];
                a[k] = s / m[k, k];
            }
            return a;
        }
    }
}
