/*
 * Stores and restores the label format of each area element and lets a format page edit it. Like
 * the content settings, it edits a clone of the shared context collection, made when the page is
 * created and passed to Assign on Apply. The stored data holds one node per element, named by
 * ElementName, with a single child named after the format's runtime type and filled from its
 * properties.
 */
using System.Collections.Generic;
using System.Linq;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    public sealed class AreaLabelingFormatSettings : FogSettings
    {
        private System.Collections.Generic.IList<AreaLabelingTask> m_labelingTasks;
        /// <summary>
        /// Clone that the page edits; set by CreateControl and cleared by Apply.
        /// </summary>
        private ILabelingContextCollection m_dirtyLabelingContexts;
        private ILabelingContextCollection m_labelingContexts;
        private IFogStructure m_projectStructure;

        public AreaLabelingFormatSettings(ICalveNia project, IList<AreaLabelingTask> labelingTasks, ILabelingContextCollection labelingContexts)
            : base(project.ConfigurationManager.Extension)
        {
            Name = "Format";

            m_labelingTasks = labelingTasks;
            m_labelingContexts = labelingContexts;
            m_projectStructure = project.Structure;
        }

        public override string DisplayName
        {
            get
            {
                return Properties.Resources.SETTINGS_FORMAT;
            }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            m_dirtyLabelingContexts = (ILabelingContextCollection)m_labelingContexts.Clone();
            var control = new AreaLabelingFormatSettingsControl(m_projectStructure);
            control.LabelingTasks = m_labelingTasks;
            control.LabelingContexts = m_dirtyLabelingContexts;
            control.UpdateBindings();
            return control;
        }

        public override void WriteToProperties(IFOGArrayProperty arrayProperty)
        {
            // Null tasks are left out; every other task's context is written, even when it is
            // unmodified.
            var labelingContexts = m_labelingTasks.Where(areaTask => areaTask != null).Select(areaTask => m_labelingContexts[areaTask.ElementName]);
            foreach (var labelingContext in labelingContexts)
            {
                var arrayTask = new FOG.Common.FOGArrayProperty() { Name = labelingContext.ElementName };

                var labelingFormat = labelingContext.Format;
                var arrayFormat = new FOG.Common.FOGArrayProperty() { Name = labelingFormat.GetType().Name };
                this.FillProperty(labelingFormat, arrayFormat);
                arrayTask.ArrayProperties.AddProperty(arrayFormat);

                arrayProperty.ArrayProperties.AddProperty(arrayTask);
            }
        }

        public override void InitializeFromProperties(IFOGArrayProperty arrayProperty)
        {
            var labelingContexts = m_labelingTasks.Where(areaTask => areaTask != null).Select(areaTask => m_labelingContexts[areaTask.ElementName]);
            foreach (var labelingContext in labelingContexts)
            {
                var arrayTask = arrayProperty
                    .ArrayProperties.GetPropertyByName(labelingContext.ElementName)
                    .FirstOrDefault();

                // An element missing from the stored data keeps its current format.
                if (arrayTask == null)
                    continue;

                // The child is found by the type name of the format already in the context, so
                // stored data only loads into a format of the same type. For example, a
                // SingleColorLabelingFormat context looks for a child named
                // "SingleColorLabelingFormat" and ignores one named after another format type.
                var expressionType = labelingContext.Format.GetType();
                var arrayExpression = arrayTask
                    .ArrayProperties
                    .GetPropertyByName(expressionType.Name)
                    .FirstOrDefault();

                if (arrayExpression != null)
                {
                    this.InitializeObjectFromProperties(labelingContext.Format, arrayExpression);
                    // Loaded values are marked unmodified so they are not treated as pending
                    // edits.
                    labelingContext.Format.SetUnmodified();
                }
            }
        }

        public override void Apply()
        {
            if (m_dirtyLabelingContexts != null)
            {
                // Copies the page edits into the live contexts once; the clone is then dropped, so
                // a repeated Apply does not copy it again.
                m_labelingContexts.Assign(m_dirtyLabelingContexts);
                m_dirtyLabelingContexts = null;
            }

            base.Apply();
        }
    }
}
