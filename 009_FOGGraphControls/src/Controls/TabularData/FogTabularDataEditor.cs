/*
 * Hosts the tabular data editor as a dockable window and keeps its settings object. Settings are
 * created lazily with defaults and pushed to the chart through the virtual AssignSettingsToChart,
 * which derived forms override and which does nothing here. The dockable window is looked up
 * through the inherited extension's current project on each call. OnDestroy drops the settings, so
 * the next read of Settings builds fresh defaults.
 */
using System;
using System.ComponentModel;
using ESRI.ArcGIS.Framework;
using FOG.Common.Properties;
using FOG.GraphControls.Settings;
using FOG.Interfaces; 
using FOG.Interfaces.Settings; 

namespace FOG.GraphControls.Controls.TabularData
{
    public class FogTabularDataEditor : FogSpecialDataDockableEditor
    {
        // constant used in AlignmentCrossSectionModificationSettings setting for identifying modification mode
        protected const String NAME_TASK_SETTINGS = "fogTD";

        private ICrossSectionEditorFormSetting m_settings;

        private System.ComponentModel.IContainer components = null;

        public FogTabularDataEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the settings of the editor; assigning null is ignored.
        /// </summary>
        [Browsable(false)]
        [Bindable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private ICrossSectionEditorFormSetting Settings
        {
            // The first read builds defaults, and because InitializeSettings goes through the
            // setter, that read also passes them to AssignSettingsToChart.
            get
            {
                //to be ready for control on form to be created and already subscribed for getting settings.
                if (m_settings == null)
                {
                    InitializeSettings();
                }

                return m_settings;
            }
            set
            {
                // A null assignment keeps the current settings, so clearing them has to write the
                // field directly, as OnDestroy does.
                if (value == null)
                {
                    return;
                }

                m_settings = value;

                    this.AssignSettingsToChart(m_settings);
                
            }
        }

        protected void InitializeSettings()
        {
            // The setter runs first so m_settings is no longer null and the Settings read on the
            // next line does not call InitializeSettings again; the chart already holds this
            // object when its values are reset to defaults.
            this.Settings = new CrossSectionEditorFormSetting(NAME_TASK_SETTINGS);
            Settings.DiscardAllValuesToDefaults();
        }

        /// <summary>
        /// derived forms implements setting assignment to their specific charts
        /// </summary>
        /// <param name="settings">settings</param>
        protected virtual void AssignSettingsToChart(ICrossSectionEditorFormSetting settings)
        {
        }

        protected override IDockableWindow GetDockableWindow()
        {
            // Each link from extension to project to tabular data is checked, so no open project
            // gives null instead of an exception.
            if (m_fogExtension == null || m_fogExtension.ProjectRepository.CurrentProject == null)
            {
                return null;
            }
            if (m_fogExtension.ProjectRepository.CurrentProject.Structure.TabularData == null)
            {
                return null;
            }
            return m_fogExtension.ProjectRepository.CurrentProject.Structure.TabularData.EditorDockableWindow;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override String Caption
        {
            get
            {
                return Resources.CAPTION_TABULAR_DATA_EDITOR;
            }
        }

        protected override void OnDestroy()
        {
            // The field is cleared directly because the setter ignores null.
            m_settings = null;
            base.OnDestroy();
        }

        protected override void PerformProjectIndependentControlInitialization()
        {
            base.PerformProjectIndependentControlInitialization();
            InitializeSettings();
        }

        protected override void OnBeforeShowEditor()
        {
            base.OnBeforeShowEditor();
            // With no user object, loading saved settings is skipped and the window position is
            // still set.
            if (m_user != null)
            {
                m_user.LoadSettings();
            }

            SetDefaultWindowPositionIfNecessary();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FogTabularDataEditor));
            this.SuspendLayout();
            // 
            // FogTabularDataEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FogTabularDataEditor";
            this.ResumeLayout(false);
        }
    }
}
