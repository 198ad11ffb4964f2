using FOG.Interfaces;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// The progress bar task sharing.
    /// </summary>
    internal abstract class ProgressBarTaskSharing
    {
        #region Public methods

        /// <summary>
        /// Gets the next share.
        /// </summary>
        /// <returns>a value between 0 (no work to do)
        /// and 1 (all work including this is being done)</returns>
        public abstract double GetNextShare();

        /// <summary>
        /// Creates the next share coverer.
        /// </summary>
        /// <param name="parentProgressBar">The parent progress bar.</param>
        /// <returns>The <see cref="IFogProgressBar"/>.</returns>
        public IFogProgressBar CreateNextShareCoverer(IFogProgressBar parentProgressBar)
        {
            // Each call returns a new child bar worth the next share. The child must be
            // Initialized with its own maximum before its steps move the parent.
            return new DelegatableProgressBar(parentProgressBar, GetNextShare());
        }

        #endregion
    }
}
