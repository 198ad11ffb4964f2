/*
 * Shows one format editor at a time for the area element picked in a drop-down. Each editor comes
 * from the selected task, is placed in the panel, and is rebound to that element's format in
 * LabelingContexts, which the settings object sets to its edited clone.
 */
using System;
using System.Collections.Generic;
using FOG.Interfaces;
using System.Windows.Forms;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class AreaLabelingFormatSettingsControl : UserControl
    {
        private IFogStructure m_projectStructure;

        public AreaLabelingFormatSettingsControl(IFogStructure projectStructure)
        {
            InitializeComponent();
            m_projectStructure = projectStructure;
        }

        /// <summary>
        /// Must be set, together with LabelingContexts, before UpdateBindings is called.
        /// </summary>
        public IList<AreaLabelingTask> LabelingTasks { get; set; }
        public ILabelingContextCollection LabelingContexts { get; set; }

        public void UpdateBindings()
        {
            cmbAreaType.DataSource = LabelingTasks;
            cmbAreaType.DisplayMember = "Caption";
            // Selecting the first task shows its editor, so the task list needs at least one
            // entry.
            cmbAreaType.SelectedIndex = 0;
        }

        #region Event Handlers
        private void cmbAreaType_SelectedIndexChanged(object sender, EventArgs e)
        {
            AreaLabelingTask labelingTask = cmbAreaType.SelectedItem as AreaLabelingTask;
            ILabelingFormat labelingFormat = LabelingContexts[labelingTask.ElementName].Format;
            ILabelingFormatControl control = labelingTask.FormatControl;
            Control controlAsControl = (Control)control;

            this.pnlControls.Controls.Clear();

            // The control only grows. If the panel is 300 wide and the editor 400, Width rises by
            // 100; a smaller editor leaves the size unchanged.
            if (pnlControls.ClientRectangle.Width < controlAsControl.Width)
                this.Width = this.Width + (controlAsControl.Width - pnlControls.ClientRectangle.Width);

            if (pnlControls.ClientRectangle.Height < controlAsControl.Height)
                this.Height = this.Height + (controlAsControl.Height - pnlControls.ClientRectangle.Height);

            // Editing is disabled for elements whose data layer set has no feature layer.
            controlAsControl.Enabled = ((IFogDataLayerSet)m_projectStructure[labelingTask.ElementName]).ESRIFeatureLayer != null;
            controlAsControl.Dock = DockStyle.Fill;
            this.pnlControls.Controls.Add(controlAsControl);

            control.UpdateBinding(labelingFormat);

        }

        #endregion
    }
}
