using System;
using ESRI.ArcGIS.Framework;

namespace FOG.Common.ProgressBars
{
    /// <summary>
    /// Shows the progress in the progress bar of the ArcMap status bar. Initialize shows the bar,
    /// Hide (and Dispose) removes it.
    /// </summary>
    public class ArcMapStatusBarProgressBar : AbstractProgressBar
    {
        private readonly IStatusBar m_statusBar;

        private string m_message = string.Empty;

        private bool m_isShown;

        /// <inheritdoc />
        public ArcMapStatusBarProgressBar(IStatusBar statusBar)
        {
            m_statusBar = statusBar;
        }

        /// <inheritdoc />
        public override string Message
        {
            get { return m_message; }
            set
            {
                m_message = value ?? string.Empty;
                if (m_isShown)
                {
                    m_statusBar.ProgressBar.Message = m_message;
                }
            }
        }

        /// <inheritdoc />
        public override void Initialize(string message, double max)
        {
            // The status bar range is whole numbers; the maximum is rounded up.
            m_statusBar.ShowProgressBar(message ?? string.Empty, MIN_VALUE, (int)Math.Ceiling(max), 1, true);
            m_isShown = true;
            base.Initialize(message, max);
        }

        /// <inheritdoc />
        public override void Update(string message, double max)
        {
            if (m_isShown)
            {
                m_statusBar.ProgressBar.MaxRange = (int)Math.Ceiling(max);
            }
            base.Update(message, max);
        }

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
                if (m_isShown)
                {
                    m_statusBar.ProgressBar.Position = (int)Math.Round(m_current);
                }
            }
        }

        /// <inheritdoc />
        public override void Hide()
        {
            if (!m_isShown)
            {
                return;
            }
            m_isShown = false;
            m_statusBar.HideProgressBar();
        }
    }
}
