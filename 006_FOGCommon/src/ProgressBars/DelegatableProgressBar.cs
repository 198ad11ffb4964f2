/*
 * A child bar that covers a share of a parent bar. Its own position runs from 0 to its Maximum,
 * and each change moves the parent by the same fraction of the share. Message and cancellation
 * checks are handed to the parent.
 */
using System;
using FOG.Interfaces;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The delegatable progress bar.
    /// </summary>
    public class DelegatableProgressBar : AbstractProgressBar
    {
        #region Constructors

        /// <inheritdoc />
        public DelegatableProgressBar(IFogProgressBar parent, double share)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            if (Double.IsNaN(share))
            {
                throw new ArgumentOutOfRangeException("share");
            }

            m_parent = parent;
            m_share = share;
        }

        #endregion

        #region Properties

        /// <inheritdoc />
        public override string Message
        {
            get { return m_parent.Message; }
            set { 
                // Null or empty messages are dropped and the parent's text stays, so
                // Initialize(null, ...) from an adapter's MaxRange does not blank it.
                if (string.IsNullOrEmpty(value)) 
                {
                    return;
                }
                m_parent.Message = value;
            }
        }

        /// <inheritdoc />
        public override void ValidateCanceledOnce()
        {
            m_parent.ValidateCanceledOnce();
        }

        /// <inheritdoc />
        public override void ValidateCanceledAlways()
        {
            m_parent.ValidateCanceledAlways();
        }

        #endregion

        #region Protected properties

        /// <inheritdoc />
        protected override double Current
        {
            get { return m_current; }
            set
            {
                if (m_parent == null)
                {
                    throw new InvalidOperationException("Parent is not specified");
                }
                if (Double.IsNaN(m_current))
                {
                    throw new InvalidOperationException("Not initialized progress bar");
                }
                if (Double.IsNaN(value))
                {
                    throw new InvalidOperationException("Invalid value");
                }

                // Only the change is passed on. With Maximum 50 and share 20, moving from 10 to 35
                // steps the parent by 25 / 50 * 20 = 10. A zero Maximum passes 0, and moving
                // backward sends a negative step.
                double delta = value - m_current;
                m_current = value;
                // step if parent is specified
                if (m_parent != null)
                {
                    m_parent.Step(Maximum != 0 ? delta / Maximum * m_share : 0);
                }
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Parent
        /// </summary>
        protected readonly IFogProgressBar m_parent;
        /// <summary>
        /// The number of parent units this bar covers as it goes from 0 to Maximum;
        /// DelegatableTrackCancelProgressBar rewrites it.
        /// </summary>
        protected double m_share;

        #endregion
    }

}
