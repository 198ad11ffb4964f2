/*
 * Interpolates linearly between neighbouring sample points after sorting them by x, and returns
 * the first or last y value when x falls outside the sampled range. Both constructors pass the
 * points to SortPoints, which fills X and Y in ascending x order for GetApproximatedValue.
 */
using System;
using FOG.Interfaces;

namespace FOG.Project
{
    public sealed class FOGSimpleInterpolator : IFOGInterpolator
    {
        public FOGSimpleInterpolator(FunctionalPoint[] points)
        {
            if (points == null)
                throw new ArgumentNullException("points");

            // The caller's array is sorted in place.
            SortPoints(points);
        }
        public FOGSimpleInterpolator(double[] x, double[] y)
        {
            if (x == null)
                throw new ArgumentException();
            if (y == null)
                throw new ArgumentException();
            if (x.Length != y.Length)
                throw new ArgumentException("Count of x and y elements are different");

            var points = new FunctionalPoint[y.Length];
            for (int i = 0; i < points.Length; i++)
                points[i] = new FunctionalPoint(x[i], y[i]);
            SortPoints(points);
            // X and Y already hold copies of the values, so clearing the temporary array only
            // drops its point references.
            Array.Clear(points, 0, points.Length);
        }

        // ReSharper disable UnusedAutoPropertyAccessor.Local
        public double[] X { get; private set; }
        public double[] Y { get; private set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Local
        /// <summary>
        /// Simple functional point
        /// </summary>
        public sealed class FunctionalPoint
        {
            public FunctionalPoint(double x, double y)
            {
                X = x;
                Y = y;
            }
            // ReSharper disable UnusedAutoPropertyAccessor.Global
            public double X { get; set; }
            public double Y { get; set; }
            // ReSharper restore UnusedAutoPropertyAccessor.Global
        }

        /// <summary>
        /// Sorts values using x array
        /// </summary>
        private void SortPoints(FunctionalPoint[] points)
        {
            Array.Sort(points, Compare);

            X = new double[points.Length];
            Y = new double[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                X[i] = points[i].X;
                Y[i] = points[i].Y;
            }
        }

        private static int Compare(FunctionalPoint point1, FunctionalPoint point2)
        {
            return point1.X.CompareTo(point2.X);
        }

        public double GetApproximatedValue(double x)
        {
            // After the scan, start is the last index with X[start] <= x and end is the index
            // after it, or both stay -1 when x is below X[0].
            int start = -1, end = -1;
            for (int i = 0; i < X.Length; i++)
            {
                if (x >= X[i])
                {
                    start = i;
                    end = i < X.Length - 1 ? i + 1 : X.Length - 1;
                }
            }

            // Example with X = [0, 10], Y = [0, 100] and x = 4: start is 0 and end is 1, so the
            // result is 4 * 100 / 10 + 0 = 40.
            if (start < end)
                return (x - X[start]) * (Y[end] - Y[start]) / (X[end] - X[start]) + Y[start];

            // Equal indices mean x lies outside the sampled range: -1 gives Y[0] and the last
            // index gives the last Y, so x = 15 in the example above returns 100.
            if (start == end)
            {
                if (start == -1) return Y[0];
                if (start == X.Length - 1) return Y[Y.Length - 1];
            }
            return 0;
        }
    }
}
