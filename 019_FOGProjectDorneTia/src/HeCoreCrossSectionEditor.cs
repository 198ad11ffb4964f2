#region Using

using System.ComponentModel;
using System.Windows.Forms;

using ESRI.ArcGIS.Framework;

using FOG.GraphControls.Controls;
using FOG.GraphControls.Settings;
using FOG.Interfaces;
using FOG.Interfaces.Settings;
using FOG.Common.Properties;

#endregion

namespace FOG.Project.DorneTia
{
    /// <summary>
    /// Cross-section editor dockable window.
    /// </summary>
    public class HeCoreCrossSectionEditor : FogSpecialDataDockableEditor
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public HeCoreCrossSectionEditor()
        {
            InitializeComponent();
            HelpCode = FogHelpCodes.FogCoreCrossingSectionEditor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets settings for editor form.
        /// </summary>
        [Bindable(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICrossSectionEditorFormSetting Settings
        {
            get
            {
                return m_settings;
            }

            set
            {
                // A null value is ignored, so the current settings stay in place and the chart is
                // not reassigned.
                if (value == null) return;

                m_settings = value;
                // The chart is refreshed on every non-null assignment, including a reassignment of
                // the same instance.
                AssignSettingsToChart(m_settings);
            }
        }

        #endregion

        #region Overridden members

        /// <summary>
        /// Assigns general settings values to chart control members.
        /// </summary>
        /// <param name="settings">Settings to assign to chart.</param>
        protected virtual void AssignSettingsToChart(ICrossSectionEditorFormSetting settings)
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Caption
        {
            get
            {
                return Resources.CAPTION_CROSSING_SECTION_EDITOR;
            }
        }

        protected override IDockableWindow GetDockableWindow()
        {
            // Without a loaded project there is no window to dock into, so null is returned
            // instead of throwing.
            if (m_fogExtension == null || m_fogExtension.ProjectRepository.CurrentProject == null)
                return null;

            // A project whose structure has no crossing sections has no editor window either.
            if (m_fogExtension.ProjectRepository.CurrentProject.Structure.CrossingSections == null)
                return null;

            return m_fogExtension.ProjectRepository.CurrentProject.Structure.CrossingSections.EditorDockableWindow;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        protected void InitializeSettings()
        {
            // Reads the extension options, so m_fogExtension must be set before this is called.
            m_provider = m_fogExtension.Options.LongitudinalProfileSettingsProvider;
            // Assigning through the property runs AssignSettingsToChart before the values are
            // reset to defaults below.
            Settings = new CrossSectionEditorFormSetting(NAME_TASK_SETTING);
            Settings.DiscardAllValuesToDefaults();
        }

        protected override void OnDestroy()
        {
            // References are dropped before the base teardown so the settings and provider are not
            // kept alive by the window.
            m_provider = null;
            m_settings = null;

            base.OnDestroy();
        }

        /// <summary>
        /// Releases the resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> if resources must be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Auto-generated code

        /// <summary>
        /// Initializes the component.
        /// </summary>
        /// <remarks>
        /// Required method for Designer support. Do not modify the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Task name under which the cross-section editor settings are stored.
        /// </summary>
        protected const string NAME_TASK_SETTING = "fogCS";

        /// <summary>
        /// Settings.
        /// </summary>
        protected ICrossSectionEditorFormSetting m_settings;

        /// <summary>
        /// Options reference.
        /// </summary>
        protected ILongitudinalProfileSettingProvider m_provider;

        /// <summary>
        /// Container.
        /// </summary>
        private System.ComponentModel.IContainer components;
        #endregion
    }
}
