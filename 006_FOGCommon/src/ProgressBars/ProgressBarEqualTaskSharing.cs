namespace FOG.Common.ProgressBars
{
    /// <inheritdoc />
    /// <summary>
    /// The progress bar equal task sharing.
    /// </summary>
    internal class ProgressBarEqualTaskSharing : ProgressBarTaskSharing
    {
        #region Fields

        private double m_taskShare;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarEqualTaskSharing"/> class.
        /// </summary>
        /// <param name="maximum">The maximum.</param>
        /// <param name="taskCount">The task count.</param>
        public ProgressBarEqualTaskSharing(double maximum, int taskCount)
        {
            // Shares are in parent units, not fractions. Maximum 100 with 3 tasks gives about
            // 33.33 each.
            m_taskShare = maximum / taskCount;
        }

        #endregion

        #region Public methods

        /// <inheritdoc />
        public override double GetNextShare()
        {
            // Every call returns the same share, and the number of coverers created is not
            // limited.
            return m_taskShare;
        }

        #endregion
    }
}
