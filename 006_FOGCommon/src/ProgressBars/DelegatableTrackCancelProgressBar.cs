/*
 * A child bar tied to an external ITrackCancel. A cancellation detected through the parent is
 * caught, latched and passed to the external tracker's Cancel instead of being thrown. Initialize
 * and Update set the share to the new maximum and initialize the parent with the same maximum, so
 * positions pass through one to one.
 */
using FOG.Interfaces;
using ESRI.ArcGIS.esriSystem;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The delegatable track cancel progress bar.
    /// </summary>
    public class DelegatableTrackCancelProgressBar : DelegatableProgressBar
    {
        #region Fields

        private readonly ITrackCancel m_externalCancelTracker;

        private bool m_canceled;

        #endregion

        #region Constructors

        /// <inheritdoc />
        public DelegatableTrackCancelProgressBar(IFogProgressBar parent, ITrackCancel externalCancelTracker)
            : base(parent, 1)
        {
            // Initialize and Update set the share to the maximum they give the parent.
            m_externalCancelTracker = externalCancelTracker;
        }

        #endregion

        #region Public methods

        /// <inheritdoc />
        public override void ValidateCanceledOnce()
        {
            // After the first cancellation, every later check calls Cancel on the external tracker
            // again without asking the parent.
            if (m_canceled)
            {
                m_externalCancelTracker.Cancel();
                return;
            }
            try
            {
                base.ValidateCanceledOnce();
            }
            catch (OperationAbortedException)
            {
                m_canceled = true;
                m_externalCancelTracker.Cancel();
            }
        }

        /// <inheritdoc />
        public override void Initialize(string message, double max)
        {
            base.Initialize(message, max);
            // The share equals max, so delta / Maximum * share equals delta: a step of 3 moves the
            // parent by 3.
            m_share = max;
            m_parent.Initialize(message, max);
        }

        /// <inheritdoc />
        public override void Update(string message, double max)
        {
            // The parent is initialized here rather than updated, the same as in Initialize.
            base.Update(message, max);
            m_share = max;
            m_parent.Initialize(message, max);
        }

        #endregion
    }
}
