/*
 * Base for settings that own the labeling tasks and contexts of area elements and turn them into
 * map annotations. The constructor fixes the setup order through abstract steps: contexts, then
 * tasks, then subsettings, then default expressions for every task. Apply regenerates annotations
 * only for contexts that were modified, then marks those contexts unmodified.
 */
using System.Collections.Generic;
using System.ComponentModel;
using FOG.Interfaces;
using Fog.Application.Settings;

namespace FOG.Project.DorneTia.Settings.Labelling
{
    /// <summary>
    /// Provides a base class for settings objetcts providing settings for the HE Core area types
    /// </summary>
    public abstract class HeCoreAreaLabellingSettings : FogSettings
    {
        abstract protected void InitializeSubsettings(ICalveNia project);
        abstract protected void InitializeLabelingTasks(IFogStructure structure);
        abstract protected void InitializeLabelingContexts();

        protected HeCoreAreaLabellingSettings(ICalveNia project) : base(project.ConfigurationManager.Extension)
        {
            Name = "Areas";

            // Contexts come first because ApplyDefaults looks up a context for each task's element
            // name. These abstract calls run from the base constructor, before any derived
            // constructor body has run.
            InitializeLabelingContexts();

            // An empty list exists before InitializeLabelingTasks runs, so the override can add to
            // it through LabelingTasks.
            LabelingTasks = new List<AreaLabelingTask>();
            var project_structure = project.Structure;
            InitializeLabelingTasks(project_structure);

            InitializeSubsettings(project);
            ApplyDefaults();
        }

        public override string DisplayName
        {
            get
            {
                return Properties.Resources.SETTINGS_AREAS;
            }
        }

        protected override System.Windows.Forms.Control CreateControl()
        {
            // These settings have no page of their own.
            return null;
        }

        private void ApplyDefaults()
        {
            foreach (var labelingTask in LabelingTasks)
            {
                var context =  this.LabelingContexts[labelingTask.ElementName];
                // Writes each task's default expression into the context expression for its
                // element.
                labelingTask.FillDefaultLabelExpression(context.Expression);
            }
        }

        /// <summary>
        /// Gets the labeling tasks
        /// </summary>
        public IList<AreaLabelingTask> LabelingTasks
        {
            get;
            protected set;
        }

        /// <summary>
        /// This helper and CreateSurfaceCatchmentContext both start with an empty container
        /// expression; they differ only in the format type.
        /// </summary>
        protected ILabelingContext CreateSimpleAreaContext(string elementName)
        {
            return new LabelingContext(elementName)
            {
                Expression = new LabelContainerExpression(),
                Format = new SingleColorLabelingFormat()
            };
        }

        protected ILabelingContext CreateSurfaceCatchmentContext(string elementName)
        {
            return new LabelingContext(elementName)
            {
                Expression = new LabelContainerExpression(),
                Format = new SurfaceSewerSystemLabelingFormat()
            };
        }

        /// <summary>
        /// Gets the labeling contexts
        /// </summary>
        public ILabelingContextCollection LabelingContexts
        {
            get;
            protected set;
        }

        public override void Apply()
        {
            base.Apply();

            // apply the labeling depending on the type of generator
            // we therefore extract the labeling settings and regenerate the labeling
            foreach (var labelingTask in LabelingTasks)
            {
                var parentLayer = this.Extension.ProjectRepository.CurrentProject.Structure[labelingTask.ElementName];
                // A generator is bound for every task, including tasks whose context is
                // unmodified.
                var generator = labelingTask.BindGeneratorToDataset(parentLayer);
                var context = this.LabelingContexts[labelingTask.ElementName];

                // Regeneration needs both a modified context and a generator that reports
                // CanGenerateLegend; otherwise the context stays modified for a later Apply.
                if(context.IsModified && generator.CanGenerateLegend)
                {
                    generator.InitializeLabelingSettings(context.Expression, context.Format);
                    generator.ConstructAnnotations();
                    // Cleared after regeneration, so the next Apply skips this element until it
                    // changes again.
                    context.SetUnmodified();
                }
            }
        }
    }
}
