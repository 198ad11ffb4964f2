/*
 * Gathers small shared helpers: the plane distance and exact equality of two points, a counter
 * that several threads may decrement at once, and a progress bar that records its state but shows
 * nothing and never cancels.
 */
using System;
using System.Threading;
using FOG.Interfaces;
using Thiessen.CoreGeometry;

namespace Thiessen.Utilities
{
    /// <summary>
    /// Small point helpers of the construction.
    /// </summary>
    public static class ThiessenConstructionUtilties
    {
        public static double Distance(IEnginePoint first, IEnginePoint second)
        {
            return Math.Sqrt((first.X - second.X) * (first.X - second.X) + (first.Y - second.Y) * (first.Y - second.Y));
        }

        public static bool ArePointsEqual(IEnginePoint first, IEnginePoint second)
        {
            // Exact comparison of doubles with no tolerance, so points a rounding error apart
            // count as different.
            return first.X == second.X && first.Y == second.Y;
        }

        public static bool ArePointsEqual(CoordinateSystemIgnorantEnginePoint first, CoordinateSystemIgnorantEnginePoint second)
        {
            return first.X == second.X && first.Y == second.Y;
        }
    }

    /// <summary>
    /// Counter of running tasks; each task takes one off when it finishes.
    /// </summary>
    public class CountdownResetEvent
    {
        private int m_count;

        public CountdownResetEvent(int count)
        {
            m_count = count;
        }

        public void Decrement()
        {
            // Interlocked makes the decrement atomic, so parallel tasks finishing together lose no
            // counts.
            Interlocked.Decrement(ref m_count);
        }
    }

    /// <summary>
    /// Progress bar that shows nothing and never reports a cancel; stands in where the caller
    /// gave none.
    /// </summary>
    public class DummyThiessenProgressBar : IThiessenProgressBar, IUserCancelValidator
    {
        public string Message { get; set; }

        public double Maximum { get; private set; }

        public double Position { get; private set; }

        public void Initialize(string message, double max)
        {
            Message = message;
            Maximum = max;
            Position = 0;
        }

        /// <summary>
        /// Unlike Initialize, this keeps Position, so a new maximum may end up below the current
        /// position.
        /// </summary>
        public void Update(string message, double max)
        {
            Message = message;
            Maximum = max;
        }

        /// <summary>
        /// For example, Maximum 40 and Position 12 becomes Position 40.
        /// </summary>
        public void CoverRest()
        {
            Position = Maximum;
        }

        public void Hide()
        {
        }

        public void SetPosition(double position)
        {
            Position = position;
        }

        public void Step(double delta)
        {
            Position += delta;
        }

        public void Step()
        {
            Step(1);
        }

        /// <summary>
        /// The three cancel checks are empty, so this validator never stops a task.
        /// </summary>
        public void ValidateCanceled()
        {
        }

        public void ValidateCanceledOnce()
        {
        }

        public void ValidateCanceledAlways()
        {
        }
    }
}
