/*
 * Reports progress through a BackgroundWorker: every position change becomes a percentage of
 * Maximum passed to ReportProgress, and the message is only stored.
 */
using System;
using System.ComponentModel;


namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The background worker progress bar.
    /// </summary>
    public class BackgroundWorkerProgressBar : AbstractProgressBar
    {
        #region Properties

        /// <summary>
        /// Gets or sets the worker.
        /// </summary>
        public BackgroundWorker Worker { get; set; }

        /// <inheritdoc />
        public override string Message { get; set; }

        #endregion

        #region Protected properties

        /// <inheritdoc />
        protected override double Current
        {
            get { return m_current; }
            set
            {
                if (double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }
                m_current = value;
                SynchronizeDialogPositionWithCurrent();
            }
        }

        #endregion

        #region Private members

        private void SynchronizeDialogPositionWithCurrent()
        {
            if (Worker.WorkerReportsProgress)
            {
                // Worker must be set before the position changes. For example, position 30 of
                // maximum 120 reports (int)25.0 = 25. A maximum of 0 reports 0, and nothing is
                // reported when the worker does not report progress.
                Worker.ReportProgress(Maximum == 0 ? 0 : (int)(m_current / Maximum * STANDARD_MAX_VALUE));
            }
        }

        #endregion
    }
}
