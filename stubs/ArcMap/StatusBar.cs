// Plain stand-in for the ArcMap host: the status bar (IStatusBar) with its message panes and progress bar;
// the host window shows what it holds.
using System;
using System.Collections.Generic;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    /// <summary>Status messages by pane and a step progressor; Changed tells the window to show them.</summary>
    public class StatusBar : IStatusBar
    {
        private readonly Dictionary<int, string> m_messages = new Dictionary<int, string>();
        private readonly StepProgressor m_progressBar;

        public StatusBar()
        {
            m_progressBar = new StepProgressor(this);
        }

        /// <summary>Raised when a message or the progress bar changes.</summary>
        public event EventHandler Changed;

        public string get_Message(int pane)
        {
            string message;
            return m_messages.TryGetValue(pane, out message) ? message : "";
        }

        public void set_Message(int pane, string message)
        {
            m_messages[pane] = message ?? "";
            OnChanged();
        }

        public IStepProgressor ProgressBar => m_progressBar;

        /// <summary>The host's progressor.</summary>
        public StepProgressor Progressor => m_progressBar;

        public void ShowProgressBar(string message, int min, int max, int step, bool onePanel)
        {
            m_progressBar.MinRange = min;
            m_progressBar.MaxRange = max;
            m_progressBar.StepValue = step;
            m_progressBar.Position = min;
            m_progressBar.Message = message;
            m_progressBar.Show();
        }

        public void StepProgressBar()
        {
            m_progressBar.Step();
        }

        public void HideProgressBar()
        {
            m_progressBar.Hide();
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
