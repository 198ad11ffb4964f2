/*
 * Edits the label text expression of the area element picked in a drop-down, using one embedded
 * label control that is reconfigured on each selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOG.Interfaces;
using ESRI.ArcGIS.Carto;
namespace FOG.Project.DorneTia.Settings.Labelling
{
    partial class AreaLabellingSettingsContentControl : UserControl
    {
        private IFogStructure m_projectStructure;
        /// <summary>
        /// Created once and docked in the panel by the constructor; every selection reuses it.
        /// </summary>
        private SingleAreaLabelContentControl m_labelControl = new SingleAreaLabelContentControl();


        public AreaLabellingSettingsContentControl(IFogStructure projectStructure)
        {
            InitializeComponent();
            this.m_labelControl.Dock = DockStyle.Fill;
            this.pnlLabelingControl.Controls.Add(m_labelControl);
            m_projectStructure = projectStructure;
        }

        public IList<AreaLabelingTask> LabelingTasks { get; set; }
        public ILabelingContextCollection LabelingContexts { get; set; }

        public void UpdateBindings()
        {
            cmbAreaType.DataSource = LabelingTasks;
            cmbAreaType.DisplayMember = "Caption";
            // Selects the first task, which fills the embedded control, so the task list needs at
            // least one entry.
            cmbAreaType.SelectedIndex = 0;
        }

        private void cmbAreaType_SelectedIndexChanged(object sender, EventArgs e)
        {
            AreaLabelingTask labelingTask = cmbAreaType.SelectedItem as AreaLabelingTask;
            ILabelExpression expression = this.LabelingContexts[labelingTask.ElementName].Expression;

            m_labelControl.ImmutableGenerators = labelingTask.ImmutableGenerators;

            IFeatureLayer featureLayer = ((IFogDataLayerSet)m_projectStructure[labelingTask.ElementName]).ESRIFeatureLayer;
            // Without a feature layer the control is disabled and attribute parts are not offered,
            // while free text stays allowed.
            m_labelControl.Enabled = featureLayer != null;
            m_labelControl.AllowFreeText = true;
            m_labelControl.AllowAttributes = featureLayer != null;
            // Null when the layer is missing or does not implement ILayerFields.
            m_labelControl.TargetLayerFields = featureLayer as ILayerFields;

            m_labelControl.UpdateControl(expression);

        }
    }
}
