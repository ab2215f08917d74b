using System;

namespace D03
{
    /// <summary>
    /// 矩阵：标定参数最小二乘计算用
    /// </summary>
    class Matrix
    {
        private double[,] m_data;

        public Matrix(int rows, int cols)
        {
            m_data = new double[rows, cols];
        }

        public double this[int i, int j]
        {
            get { return m_data[i, j]; }
            set { m_data[i, j] = value; }
        }

        /// <summary>
        /// 求逆矩阵（列主元高斯-约当消元），奇异时返回null
        /// </summary>
        public static Matrix converse(Matrix src)
        {
            int n = src.m_data.GetLength(0);
            if (n != src.m_data.GetLength(1))
            {
                return null;
            }
            double[,] a = (double[,])src.m_data.Clone();
            Matrix inv = new Matrix(n, n);
            double fMaxAbs = 0;
            for (int i = 0; i < n; i++)
            {
                inv.m_data[i, i] = 1.0;
                for (int j = 0; j < n; j++)
                {
                    fMaxAbs = Math.Max(fMaxAbs, Math.Abs(a[i, j]));
                }
            }
            for (int col = 0; col < n; col++)
            {
                int nPivot = col;
                for (int r = col + 1; r < n; r++)
                {
                    if (Math.Abs(a[r, col]) > Math.Abs(a[nPivot, col]))
                    {
                        nPivot = r;
                    }
                }
                if (Math.Abs(a[nPivot, col]) <= fMaxAbs * 1e-12)
                {
                    return null;
                }
                for (int j = 0; j < n; j++)
                {
                    double t = a[col, j]; a[col, j] = a[nPivot, j]; a[nPivot, j] = t;
                    t = inv.m_data[col, j]; inv.m_data[col, j] = inv.m_data[nPivot, j]; inv.m_data[nPivot, j] = t;
                }
                double fPivot = a[col, col];
                for (int j = 0; j < n; j++)
                {
                    a[col, j] /= fPivot;
                    inv.m_data[col, j] /= fPivot;
                }
                for (int r = 0; r < n; r++)
                {
                    double f = a[r, col];
                    if (r == col || f == 0)
                    {
                        continue;
                    }
                    for (int j = 0; j < n; j++)
                    {
                        a[r, j] -= f * a[col, j];
                        inv.m_data[r, j] -= f * inv.m_data[col, j];
                    }
                }
            }
            return inv;
        }
    }
}
