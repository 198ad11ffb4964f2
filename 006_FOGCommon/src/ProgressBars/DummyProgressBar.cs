namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// A progress bar that shows nothing: it keeps the message, range and position only, for work
    /// run without a visible progress.
    /// </summary>
    public class DummyProgressBar : AbstractProgressBar
    {
        /// <inheritdoc />
        public override string Message { get; set; }

        /// <inheritdoc />
        protected override double Current
        {
            get { return m_current; }
            set { m_current = value; }
        }
    }
}
