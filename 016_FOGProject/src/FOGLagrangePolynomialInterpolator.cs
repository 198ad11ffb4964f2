/*
 * Evaluates a polynomial through sorted sample points in Lagrange form. Each constructor checks
 * its input and hands an array of (x, y) pairs to SortPoints, which orders them by x and splits
 * them into the X and Y arrays. GetApproximatedValue then sums Y[i] times the basis value that
 * Interpolate computes for each of the first PolynomialDegree + 1 points.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;

namespace FOG.Project
{
    /// <summary>
    /// Interpolates with a Lagrange polynomial through the first PolynomialDegree + 1 points after
    /// sorting by x.
    /// </summary>
    public sealed class FOGLagrangePolynomialInterpolator : IFOGInterpolator
    {
        private sealed class PointComparer : IComparer<KeyValuePair<double, double>>
        {
            #region IComparer<KeyPair> Members

            /// <summary>
            /// Orders pairs by x only; Array.Sort is not stable, so pairs with equal x keep no
            /// guaranteed order.
            /// </summary>
            public int Compare(KeyValuePair<double, double> x, KeyValuePair<double, double> y)
            {
                return x.Key.CompareTo(y.Key);
            }
            #endregion
        }

        // ReSharper disable UnusedAutoPropertyAccessor.Local
        public double[] X { get; private set; }
        public double[] Y { get; private set; }
        public int PolynomialDegree { get; private set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Local
        public FOGLagrangePolynomialInterpolator(int polynomialDegree, double[] x, double[] y)
        {
            if (polynomialDegree < 0)
                throw new ArgumentException();
            PolynomialDegree = polynomialDegree;

            if (x == null)
                throw new ArgumentException();
            if (y == null)
                throw new ArgumentException();
            if (x.Length != y.Length)
                throw new ArgumentException("Count of x and y elements are different");

            // The pairs go into a new array, so sorting leaves the caller's x and y arrays in
            // their given order.
            var points = new KeyValuePair<double, double>[y.Length];
            for (int i = 0; i < points.Length; i++)
                points[i] = new KeyValuePair<double, double>(x[i], y[i]);
            SortPoints(points);
        }

        public FOGLagrangePolynomialInterpolator(int polynomialDegree, KeyValuePair<double, double>[] points)
        {
            if (polynomialDegree < 0)
                throw new ArgumentException();
            PolynomialDegree = polynomialDegree;
            if (points == null)
                throw new ArgumentNullException("points");

            // This overload sorts the caller's own array in place.
            SortPoints(points);
        }

        private void SortPoints(KeyValuePair<double, double>[] points)
        {
            Array.Sort(points, new PointComparer());

            X = new double[points.Length];
            Y = new double[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                X[i] = points[i].Key;
                Y[i] = points[i].Value;
            }
        }

        /// <summary>
        /// Returns the basis value for point i: the product of (x - X[j]) over j != i, divided by
        /// the product of (X[i] - X[j]). The denominator skips every j whose x equals X[i], and
        /// that includes j == i itself.
        /// </summary>
        private double Interpolate(double x, int i)
        {
            double value1 = 1, value2 = 1;
            // Uses points 0 to PolynomialDegree, so PolynomialDegree must be less than the point
            // count, or X[j] is read out of range.
            for (int j = 0; j <= PolynomialDegree; j++)
            {
                if (j != i)
                    value1 *= x - X[j];
                if (X[i] != X[j])
                    value2 *= X[i] - X[j];
            }
            return value1 / value2;
        }

        /// <summary>
        /// Example with degree 1 and points (0, 1), (2, 5) at x = 1: both basis values are 0.5, so
        /// the result is 1 * 0.5 + 5 * 0.5 = 3.
        /// </summary>
        public double GetApproximatedValue(double x)
        {
            double interpolatedValue = 0;
            // With degree 0 the loop runs once and the result is the first y value.
            for (int i = 0; i <= PolynomialDegree; i++)
                interpolatedValue += Y[i] * Interpolate(x, i);
            return interpolatedValue;
        }
    }

}
