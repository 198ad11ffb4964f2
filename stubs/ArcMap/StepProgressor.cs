// Plain stand-in for the ArcMap host: the status bar's progress bar (IStepProgressor, IProgressor).
using System;
using ESRI.ArcGIS.esriSystem;

namespace ArcMap
{
    /// <summary>A range, a position that steps through it, a message and a shown flag.</summary>
    public class StepProgressor : IStepProgressor, IProgressor
    {
        private readonly StatusBar m_statusBar;
        private int m_position;
        private string m_message = "";

        public StepProgressor(StatusBar statusBar)
        {
            m_statusBar = statusBar;
            MaxRange = 100;
            StepValue = 1;
        }

        /// <summary>True while the progress bar is shown.</summary>
        public bool Visible { get; private set; }

        public int MinRange { get; set; }

        public int MaxRange { get; set; }

        public int StepValue { get; set; }

        public int Position
        {
            get { return m_position; }
            set
            {
                m_position = Math.Max(MinRange, Math.Min(MaxRange, value));
                m_statusBar.OnChanged();
            }
        }

        public string Message
        {
            get { return m_message; }
            set
            {
                m_message = value ?? "";
                m_statusBar.OnChanged();
            }
        }

        public void Step()
        {
            Position = m_position + StepValue;
        }

        public int OffsetPosition(int offsetValue)
        {
            int old = m_position;
            Position = m_position + offsetValue;
            return old;
        }

        public void Show()
        {
            Visible = true;
            m_statusBar.OnChanged();
        }

        public void Hide()
        {
            Visible = false;
            m_statusBar.OnChanged();
        }
    }
}
