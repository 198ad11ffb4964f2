/*
 * Shows one status row per process: its id and name, a progress bar, and a button whose label
 * switches to the ready or aborted text when the process ends.
 */
using System;
using System.Windows.Forms;
using FOG.Common;

namespace CalveNia.HE7Flooding2D.ProcessManagement
{
    public partial class ProcessControl : UserControl
    {
        public readonly int Id;
        public ProcessControl(int id, string name)
        {
            Id = id;
            InitializeComponent();
            labelId.Text = System.Convert.ToString(id);
            labelName.Text = name;
        }
        public void SetProgress(int progress)
        {
            // ProgressBar.Value throws if progress lies outside Minimum..Maximum, which the
            // designer leaves at the default 0 to 100.
            progressBar.Value = progress;
        }

        public void SetReady()
        {
            btnKill.Text = Properties.Resources.READY;
        }

        public void SetAborted()
        {
            btnKill.Text = Properties.Resources.ABORTED;
        }
    }
}
